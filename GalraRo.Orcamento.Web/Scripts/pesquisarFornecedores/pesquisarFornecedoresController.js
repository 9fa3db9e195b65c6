// Pesquisa de fornecedores (Fornecedor/_Pesquisar): envia o formulário a Fornecedor/Pesquisar e lista os
// fornecedores achados; na pesquisa de produtos, escolher um deles o põe no filtro. Uma resposta de
// erro mostra a sua mensagem.
$(function () {
    $(document).on('submit', '#pesquisarFornecedores', function (e) {
        e.preventDefault();
        var $form = $(this), $mensagem = $('.mensagemFornecedores'), $linhas = $('#fornecedores tbody').empty();
        $.post($form.attr('action'), $form.serialize()).done(function (resposta) {
            if (resposta && resposta.message !== undefined) return $mensagem.html(resposta.message);
            $mensagem.text(resposta ? '' : 'Nenhum registro encontrado.');
            $.each(resposta ? resposta.Entities : [], function (i, f) {
                $('<tr>').append(
                    $('<td>').append($('<a href="#" class="escolher">').text(f.CodigoInterno).data('fornecedor', f)),
                    $('<td>').text(f.Nome), $('<td>').text(f.RazaoSocial), $('<td>').text(f.CnpjCpf), $('<td>').text(f.InscricaoEstadual)
                ).appendTo($linhas);
            });
        });
    });

    $(document).on('click', '#fornecedores a.escolher', function (e) {
        e.preventDefault();
        var f = $(this).data('fornecedor');
        $('#pesquisarProdutos [name=Fornecedor]').val(f.CodigoInterno);
        $('#pesquisarProdutos [name=NomeFornecedor]').val(f.Nome);
    });
});
