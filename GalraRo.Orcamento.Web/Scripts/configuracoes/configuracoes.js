// Configurações da filial (Configuracoes/Index): ao escolher a filial, mostra a cor e o logo salvos
// (ObterConfiguracaoFilial); ao salvar, envia a cor e o arquivo do logo (SalvarConfiguracaoFilial).
$(function () {
    var $form = $('#formConfiguracaoFilial'), $mensagem = $form.find('.mensagem-configuracao');

    function mostrar(configuracao) {
        $form.find('#cor').val(configuracao && configuracao.Cor || '#000000');
        var $logo = $form.find('.logo-filial');
        if (configuracao && configuracao.ExtensaoLogo) $logo.attr('src', configuracao.LogoUrl).show();
        else $logo.removeAttr('src').hide();
    }

    function responder(resposta, sucesso) {
        if (resposta && resposta.message) { $mensagem.addClass('erro').html(resposta.message); return; }
        $mensagem.removeClass('erro').text(sucesso || '');
        mostrar(resposta);
    }

    $form.find('#codigoFilial').change(function () {
        $mensagem.text('');
        if (!this.value) { mostrar(null); return; }
        $.post($form.data('obter'), { codigoFilial: this.value }).done(function (resposta) { responder(resposta); });
    });

    $form.submit(function (evento) {
        evento.preventDefault();
        $.ajax({ url: $form.attr('action'), type: 'POST', data: new FormData(this), processData: false, contentType: false })
            .done(function (resposta) { responder(resposta, 'Configuração salva.'); });
    });
});
