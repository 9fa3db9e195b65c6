/*
 * Plain data pairing a date with a reference string.
 */
using System;

namespace SelsaTro.Views {
    class HistoricoInstalacao {
        public DateTime Data { get; set; }
        public string Referencia { get; set; }
    }
}
