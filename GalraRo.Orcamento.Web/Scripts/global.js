// Erros de JavaScript não tratados das páginas: enviados (em JSON) a Comum/LogJavaScriptError, que os registra no log.
window.onerror = function (mensagem, url, linha, coluna, erro) {
    $.ajax({
        url: '/Comum/LogJavaScriptError', type: 'POST', contentType: 'application/json',
        data: JSON.stringify({ Error: String(mensagem), Url: url, Line: linha || 0, Col: coluna || 0, Stack: erro && erro.stack || '' })
    });
};
