/*
 * Wraps another YAML emitter and forwards every event unchanged, except document ends, which are
 * re-sent as implicit so no end marker is written.
 */
using YamlDotNet.Core;
using YamlDotNet.Core.Events;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class NoDotsEmitter : IEmitter
    {
        private readonly IEmitter inner;

        public NoDotsEmitter(IEmitter inner)
        {
            this.inner = inner;
        }

        public void Emit(ParsingEvent @event)
        {
            // Se for DocumentEnd, sobrecarrega a construção omitindo o "..."
            if (@event is YamlDotNet.Core.Events.DocumentEnd)
            {
                inner.Emit(new YamlDotNet.Core.Events.DocumentEnd(true));
            }
            else
            {
                inner.Emit(@event);
            }
        }
    }
}
