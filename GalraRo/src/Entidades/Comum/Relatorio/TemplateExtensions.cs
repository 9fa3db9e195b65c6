/*
 * Template entity whose file is kept in FileStorage under the "template" storage name and its
 * Codigo, plus fluent extensions that set a field or run an update and return the same template.
 * _AtualizarAcoes merges a list of action contracts into Acoes: it removes entries marked deleted,
 * adds missing ones through AdicionarAcao and sets their Padrao flag. _AtualizarArquivo saves the
 * template first when it has no code yet, so the file is stored under a real code.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Comum.Relatorio;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Entidades.Comum.Relatorio
{
    public static class TemplateExtensions
    {
        public static Template Ativo(this Template template, bool ativo)
        {
            template.Ativo = ativo;
            return template;
        }

        /// <summary>
        /// Wraps _AtualizarAcoes, where a null or empty list clears every action.
        /// </summary>
        public static Template AtualizarAcoes(this Template template, IList<TemplateAcaoRelatorioContract> acoes)
        {
            template._AtualizarAcoes(acoes);
            return template;
        }

        public static Template AtualizarArquivo(this Template template, byte[] bytes)
        {
            template._AtualizarArquivo(bytes);
            return template;
        }

        public static Template Descricao(this Template template, string descricao)
        {
            template.Descricao = descricao;
            return template;
        }
    }

    public class Template : DomainBaseRepository<Template, ITemplateRepository>
    {
        /// <summary>
        /// Storage name combined with Codigo to build the upload path, the file name and the URL.
        /// </summary>
        private const string _storage = "template";
        private string _url;

        public virtual IList<TemplateAcao> Acoes { get; set; }
        public virtual bool Ativo { get; set; }
        public virtual string CaminhoArquivoUpload => FileStorage.GetFileNameWithDirectory(_storage, Codigo);
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string NomeArquivo => FileStorage.GetFileName(_storage, Codigo);
        /// <summary>
        /// The URL is fetched once and cached, and an empty result is fetched again on the next
        /// read. It is built from Codigo, so reading it before a code exists caches the value for
        /// code 0.
        /// </summary>
        public virtual string Url => string.IsNullOrEmpty(_url)
                                     ? _url = FileStorage.GetUrl(_storage, Codigo)
                                     : _url;

        public virtual void _AtualizarAcoes(IList<TemplateAcaoRelatorioContract> acoes)
        {
            // A null or empty list removes all current actions instead of leaving them as they
            // are.
            if (acoes == null || !acoes.Any())
            {
                if (Acoes != null) Acoes.Clear();
            }
            else
            {
                foreach (var item in acoes)
                {
                    // Entries are matched by action code and handled in list order, so a later
                    // entry for the same code sees the result of an earlier one.
                    var templateAcao = Acoes?.FirstOrDefault(ac => ac.Acao.Codigo == item.CodigoAcao);
                    // A deleted entry that has no link is skipped; other entries are added or
                    // updated.
                    if (item.Excluido)
                    {
                        if (templateAcao != null) Acoes.Remove(templateAcao);
                    }
                    else
                    {
                        // An unmatched code creates a link through AdicionarAcao before the flag
                        // is applied, and a true flag also reaches the repository.
                        templateAcao = templateAcao ?? AdicionarAcao(item.CodigoAcao);
                        templateAcao.Padrao(item.Padrao);
                    }
                }
            }
        }



        public virtual void _AtualizarArquivo(byte[] bytes)
        {
            // Null or empty content is ignored, and nothing is saved.
            if (bytes == null || bytes.Length == 0) return;
            // A Codigo of 0 means the template is not yet saved; saving first yields the code used
            // as the storage key.
            if (Codigo == 0) SaveOrUpdate();

            FileStorage.AddOrUpdate(_storage, Codigo, bytes);
        }

        /// <summary>
        /// Loads the Acao by code and returns null without adding anything when it isn't found;
        /// otherwise the new link is appended, with the list created if needed.
        /// </summary>
        public virtual TemplateAcao AdicionarAcao(int codigoAcao)
        {
            var acao = DomainBaseNoRules<Acao, IAcaoRepository>.Repository.Obter(codigoAcao);

            if (acao == null) return null;

            var templateAcao = new TemplateAcao(this, acao);
            Acoes = Acoes ?? new List<TemplateAcao>();
            Acoes.Add(templateAcao);

            return templateAcao;
        }

        /// <summary>
        /// Both ExisteAcao and ObterAcao return false or null when Acoes is null.
        /// </summary>
        public virtual bool ExisteAcao(int codigoAcao) => Acoes != null && Acoes.Any(a => a.Acao.Codigo == codigoAcao);

        public virtual TemplateAcao ObterAcao(int codigoAcao) => Acoes?.FirstOrDefault(a => a.Acao.Codigo == codigoAcao);

    }
}
