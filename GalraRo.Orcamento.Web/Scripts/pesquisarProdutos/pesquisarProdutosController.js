// Pesquisa de produtos (Produto/_Pesquisar): envia o formulário a Produto/Pesquisar e lista os produtos
// achados; cada um abre o estoque (e dele as reservas de uma filial), os similares, os agregados e os
// pedidos de clientes e a fornecedores nas parciais do ProdutoController; as classes e os fornecedores
// preenchem o filtro; o histórico relê uma pesquisa salva e marca favoritos; "Comparar" põe lado a lado
// os produtos marcados. Uma resposta de erro mostra a sua mensagem. Na página do orçamento
// (IdentificadorOrcamento preenchido) cada produto tem "Adicionar", que a página do orçamento trata.
$(function () {
    var $form = $('#pesquisarProdutos'), $mensagem = $('.mensagem'), produtos = [];
    if (!$form.length) return;

    function erro(resposta) {
        if (resposta && resposta.message !== undefined) return $mensagem.html(resposta.message), true;
        return $mensagem.empty(), false;
    }

    function parcial(url, dados, destino) {
        $.post(url, dados).done(function (resposta) {
            if (!erro(resposta)) $(destino || '#detalheProduto').html(resposta);
        });
    }

    function decimal(valor) { return (valor || 0).toFixed(2); }

    var acoes = { _Estoque: 'Estoque', _Similares: 'Similares', _Agregados: 'Agregados', _PedidoCliente: 'Pedidos de clientes', _PedidoFornecedor: 'Pedidos a fornecedores' };

    $form.on('submit', function (e) {
        e.preventDefault();
        $.post($form.attr('action'), $form.serialize()).done(function (resposta) {
            var $linhas = $('#produtos tbody').empty();
            produtos = [];
            if (erro(resposta)) return;
            produtos = resposta ? resposta.Entities : [];
            $.each(produtos, function (i, p) {
                var $acoes = $('<td>');
                $.each(acoes, function (acao, texto) {
                    $acoes.append($('<a href="#" class="acao">').attr('data-acao', acao).attr('data-codigo', p.Codigo).text(texto), ' ');
                });
                if ($form.find('[name=IdentificadorOrcamento]').val()) $acoes.append($('<a href="#" class="adicionar">').attr('data-codigo', p.Codigo).text('Adicionar'));
                $('<tr>').append(
                    $('<td>').append($('<input type="checkbox" class="marcar">').val(i)),
                    $('<td>').text(p.Codigo), $('<td>').text(p.Referencia), $('<td>').text(p.Descricao), $('<td>').text(p.Classe),
                    $('<td>').text(p.Fornecedor), $('<td>').text(p.Unidade1), $('<td>').text(decimal(p.Preco)),
                    $('<td>').text(p.QuantidadeEstoqueFilial), $('<td>').text(p.QuantidadeEstoqueCD), $('<td>').text(p.QuantidadeEstoqueOutraFilial),
                    $acoes
                ).appendTo($linhas);
            });
        });
    });

    $('#produtos').on('click', 'a.acao', function (e) {
        e.preventDefault();
        var acao = $(this).data('acao'), codigo = String($(this).data('codigo')), url = $form.attr('action').replace(/Pesquisar$/, acao);
        var dados = { Codigo: codigo, CodigoProduto: codigo, codigoProduto: codigo, RetornaTodasAsFiliais: true, NumeroPagina: 1, TamanhoPagina: 20 };
        parcial(url, dados);
    });

    $('#detalheProduto').on('click', 'a.reservas', function (e) {
        e.preventDefault();
        parcial(this.href, { Codigo: String($(this).data('codigo')), CodigoFilial: String($(this).data('filial')), NumeroPagina: 1, TamanhoPagina: 20 });
    });

    $form.on('click', 'a.classes', function (e) {
        e.preventDefault();
        parcial(this.href, {}, '#classesProdutos');
    });

    $('#classesProdutos').on('click', 'a', function (e) {
        e.preventDefault();
        $form.find('[name=Classe]').val(String($(this).data('classe')));
        $form.find('[name=ClasseProduto]').val($(this).data('descricao'));
        $('#classesProdutos').empty();
    });

    $form.on('click', 'a.fornecedores', function (e) {
        e.preventDefault();
        $.get(this.href).done(function (html) { $('#fornecedoresProduto').html(html); });
    });

    var historico = $form.attr('action').replace(/Pesquisar$/, '_HistoricoFiltro');
    $form.on('click', 'button.historico', function () { parcial(historico, { idFiltro: 0 }, '#historicoFiltro'); });
    $('#historicoFiltro').on('click', 'a.favorito', function (e) {
        e.preventDefault();
        parcial(historico, { idFiltro: $(this).data('id') }, '#historicoFiltro');
    });
    $('#historicoFiltro').on('click', 'a.filtro', function (e) {
        e.preventDefault();
        $form[0].reset();
        $.each($(this).data('filtro'), function (nome, valor) {
            var $campo = $form.find('[name="' + nome + '"]');
            if (nome === 'IdentificadorOrcamento' || nome === 'NumeroPagina' || nome === 'TamanhoPagina') return;
            if ($campo.is(':checkbox')) $campo.each(function () { this.checked = $.isArray(valor) ? $.inArray(this.value, valor) >= 0 : !!valor; });
            else if (valor !== null) $campo.val(String(valor));
        });
        $form.submit();
    });

    $form.on('click', 'button.comparar', function () {
        var marcados = $('#produtos input.marcar:checked').map(function () { return produtos[this.value]; }).get();
        $.post($form.attr('action').replace(/Pesquisar$/, '_CompararProdutos')).done(function (resposta) {
            if (erro(resposta)) return;
            var $tabela = $('#detalheProduto').html(resposta).find('table.comparar tbody');
            $.each(marcados, function (i, p) {
                $('<tr>').append($.map([p.Codigo, p.Descricao, p.Classe, p.Fornecedor, p.Unidade1, decimal(p.Preco), p.QuantidadeEstoqueFilial,
                    p.QuantidadeEstoqueCD, p.QuantidadeEstoqueOutraFilial, p.TextoTecnico], function (v) { return $('<td>').text(v === null ? '' : v)[0]; })).appendTo($tabela);
            });
        });
    });
});
