/*
 * Attribute holding one flag, SessionControlVerification, which the constructor sets to true.
 */
using System;

namespace GalraRo.Spring.Aop.Contexts
{
    public sealed class ContextAttribute : Attribute
    {
        public ContextAttribute()
        {
            SessionControlVerification = true;
        }

        public bool SessionControlVerification { get; set; }
    }
}
