/*
 * Data contract carrying a fault's Message and Type as two serializable strings.
 */
namespace GalraRo.Core.Services.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class GenericFaultException
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Type { get; set; }
    }
}
