// A small working replacement of Spring.NET's [Transaction] attribute, written for GalraRo: the
// container's proxies run a method that carries it inside an NHibernate transaction
// (Data/HibernateTransactionManager.cs).
using System;
using System.Data;

namespace Spring.Transaction
{
    public enum TransactionPropagation
    {
        /// <summary>Entra na transação em curso; sem uma, abre a sua.</summary>
        Required,
        /// <summary>Abre sempre uma sessão e transação próprias, suspendendo a que estiver em curso.</summary>
        RequiresNew
    }
}

namespace Spring.Transaction.Interceptor
{
    [AttributeUsage(AttributeTargets.Method)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute()
        {
            TransactionPropagation = TransactionPropagation.Required;
            IsolationLevel = IsolationLevel.ReadCommitted;
        }

        public TransactionAttribute(TransactionPropagation transactionPropagation) : this()
        {
            TransactionPropagation = transactionPropagation;
        }

        public TransactionAttribute(IsolationLevel isolationLevel) : this()
        {
            IsolationLevel = isolationLevel;
        }

        public TransactionPropagation TransactionPropagation { get; set; }

        public IsolationLevel IsolationLevel { get; set; }

        /// <summary>A sessão não grava nada (FlushMode.Manual).</summary>
        public bool ReadOnly { get; set; }
    }
}
