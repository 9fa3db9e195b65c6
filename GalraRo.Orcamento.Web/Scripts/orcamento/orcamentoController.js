// Página do orçamento (Orcamento/Index): cada formulário "orcamento" vai, com o identificador do
// orçamento, à ação do seu action; depois de uma resposta boa a página recarrega os parciais
// (data-parcial), os totais e as parcelas; uma resposta de erro ({ message }) aparece em #mensagem.
// Nas pesquisas da página, o cliente selecionado vai ao formulário do cliente e o produto achado
// ao do item, que os enviam (AtualizarCliente, AdicionarItens); os produtos são pesquisados no orçamento.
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
        $.get($('#parcelas').data('url'), { identificadorOrcamento: id }, function (parcelas) {
            if (!erro(parcelas)) $('#parcelas tbody').html($.map(parcelas, function (p) {
                var vencimento = (p.Vencimento || '').substr(0, 10).split('-').reverse().join('/');
                return '<tr><td>' + p.Codigo + '</td><td>' + (p.Documento || '') + '</td><td>' + p.Valor.toFixed(2) + '</td><td>' + vencimento + '</td></tr>';
            }).join(''));
        });
    }

    function enviar(url, dados) {
        $.post(url, dados, function (resposta) {
            if (!erro(resposta)) atualizar();
        });
    }

    // Campos vazios não vão: uma cor vazia pediria um item de tinta.
    $(document).on('submit', 'form.orcamento', function () {
        $(this).find('[name=identificadorOrcamento]').val(id);
        enviar(this.action, $(this).find(':input').filter(function () { return this.value !== ''; }).serialize());
        return false;
    });

    $('#pesquisarProdutos [name=IdentificadorOrcamento]').val(id);

    $(document).on('click', '.resultado-clientes tbody button', function () {
        $('#codigoCliente').val($(this).closest('tr').children().first().text()).closest('form').submit();
    });

    $(document).on('click', '#produtos a.adicionar', function (e) {
        e.preventDefault();
        $('#produto').val(String($(this).data('codigo'))).closest('form').submit();
    });

    $(document).on('click', '.itens .editar', function () {
        var linha = $(this).closest('tr');
        $('#editarItem').load($('#editarItem').data('url'), function () {
            $('#editarItem [name="item.Identificador"]').val(linha.data('identificador'));
            $('#editarItem [name="item.Quantidade"]').val(linha.data('quantidade'));
        });
    });

    // A forma de pagamento escolhida lista os seus tipos de documento.
    $(document).on('change', '#codigoFormaPagamento', function () {
        if (!$(this).val()) return;
        $.post($(this).data('url'), { identificadorOrcamento: id, codigoFormaPagamento: $(this).val() }, function (tipos) {
            if (!erro(tipos)) $('#codigoTipoDocumento').html('<option value=""></option>' + $.map(tipos, function (t) {
                return '<option value="' + t.Codigo + '">' + t.Descricao + '</option>';
            }).join(''));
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
