// Página do orçamento (Orcamento/Index): cada formulário "orcamento" vai à ação do seu action; depois
// de uma resposta boa a página recarrega os parciais (data-parcial) e os totais; uma
// resposta de erro ({ message }) aparece em #mensagem.
$(function () {
    var id = $('#identificadorOrcamento').val();

    function erro(resposta) {
        var mensagem = resposta && resposta.message;
        $('#mensagem').html(mensagem || '');
        return !!mensagem;
    }

    function atualizar() {
        $('[data-parcial]').each(function () {
            var parcial = $(this);
            $.get(parcial.data('parcial'), { identificadorOrcamento: id }, function (html) {
                if (!erro(html)) parcial.html(html);
            });
        });
        $.post($('#totais').data('url'), { identificadorOrcamento: id }, function (totais) {
            if (!erro(totais)) $.each(totais, function (nome, valor) { $('#totais .' + nome).text(valor.toFixed(2)); });
        });
    }

    function enviar(url, dados) {
        $.post(url, dados, function (resposta) {
            if (!erro(resposta)) atualizar();
        });
    }

    // Campos vazios não vão: uma cor vazia pediria um item de tinta.
    $(document).on('submit', 'form.orcamento', function () {
        enviar(this.action, $(this).find(':input').filter(function () { return this.value !== ''; }).serialize());
        return false;
    });

    $(document).on('click', '.itens .editar', function () {
        var linha = $(this).closest('tr');
        $('#editarItem').load($('#editarItem').data('url'), function () {
            $('#editarItem [name=identificadorOrcamento]').val(id);
            $('#editarItem [name="item.Identificador"]').val(linha.data('identificador'));
            $('#editarItem [name="item.Quantidade"]').val(linha.data('quantidade'));
        });
    });

    $(document).on('click', '.itens .excluir', function () {
        enviar($('.itens').data('excluir-item'), { identificadorOrcamento: id, 'item.Identificador': $(this).closest('tr').data('identificador') });
    });

    $(document).on('click', '.excluirSelecionados', function () {
        var dados = { identificadorOrcamento: id };
        $('.itens .selecionado:checked').each(function (i) {
            dados['itens[' + i + '].Identificador'] = $(this).closest('tr').data('identificador');
        });
        enviar($('.itens').data('excluir-itens'), dados);
    });
});
