// Pesquisa de clientes (Cliente/_Pesquisar): envia os filtros a Cliente/Pesquisar, mostra a página
// de clientes encontrada e, para o cliente escolhido, carrega o painel pedido (partial) com o seu código.
$(function () {
    var $pesquisa = $('.pesquisar-clientes'), $form = $pesquisa.find('#formPesquisarClientes');
    var $mensagem = $pesquisa.find('.mensagem-clientes'), $paineis = $pesquisa.find('.paineis-cliente');
    var clienteSelecionado = null;

    function texto(valor) { return $('<td>').text(valor == null ? '' : valor); }

    function pesquisar(pagina) {
        $form.find('[name=NumeroPagina]').val(pagina);
        $mensagem.text('');
        $.post($form.attr('action'), $form.serialize()).done(function (resposta) {
            var $linhas = $pesquisa.find('.resultado-clientes tbody').empty();
            $pesquisa.find('.paginas-clientes').empty();
            if (resposta && resposta.Redirect) { window.location = resposta.Redirect; return; }
            if (resposta && resposta.message) { $mensagem.html(resposta.message); return; }
            if (!resposta || !resposta.Entities || !resposta.Entities.length) { $mensagem.text('Nenhum cliente encontrado.'); return; }
            $.each(resposta.Entities, function (i, cliente) {
                $('<tr>').append(texto(cliente.Codigo), texto(cliente.Nome), texto(cliente.Apelido), texto(cliente.CpfCnpj),
                    texto(cliente.InscricaoEstadual), texto(cliente.NomeCidade), texto(cliente.SiglaUf),
                    $('<td>').append($('<button type="button">Selecionar</button>').click(function () { selecionar(cliente); })))
                    .appendTo($linhas);
            });
            var $paginas = $pesquisa.find('.paginas-clientes').text(resposta.RowsCount + ' cliente(s), página ' + resposta.ActualPage + ' de ' + resposta.PageCount + ' ');
            if (resposta.ActualPage > 1) $('<button type="button">Anterior</button>').click(function () { pesquisar(resposta.ActualPage - 1); }).appendTo($paginas);
            if (!resposta.IsLastPage) $('<button type="button">Próxima</button>').click(function () { pesquisar(resposta.ActualPage + 1); }).appendTo($paginas);
        });
    }

    function selecionar(cliente) {
        clienteSelecionado = cliente;
        $paineis.show().find('.nome-cliente').text(cliente.Codigo + ' - ' + cliente.Nome);
        $paineis.find('.painel-cliente').empty();
    }

    $form.submit(function (evento) { evento.preventDefault(); pesquisar(1); });

    $paineis.on('click', 'button[data-painel]', function () {
        var dados = { CodigoCliente: clienteSelecionado.Codigo, Codigo: clienteSelecionado.Codigo, TipoPessoa: clienteSelecionado.TipoPessoa };
        $.post($(this).data('painel'), dados).done(function (resposta) {
            var $painel = $paineis.find('.painel-cliente');
            if (resposta && resposta.Redirect) { window.location = resposta.Redirect; return; }
            if (resposta && resposta.message) $painel.empty().append($('<p class="erro">').html(resposta.message));
            else $painel.html(resposta);
        });
    });
});
