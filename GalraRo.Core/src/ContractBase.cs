/*
 * Serializable base type that carries a message meant for the user.
 */
using System;

namespace GalraRo.Core
{
    [Serializable()]
    public class ContractBase
    {
        public string UserMessage { get; set; }
    }
}
