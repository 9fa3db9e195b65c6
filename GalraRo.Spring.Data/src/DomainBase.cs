/*
 * Abstract bases for domain objects that reach their persistence through a repository held in a
 * static field. The repository, and in DomainBase a rules object too, is resolved from
 * ObjectFactory on first read, cached, and replaceable through the setter. Static fields of a
 * generic type exist once per closed type, so each set of type arguments has its own cache.
 * DomainBaseGeneric forwards delete, load, save and flush calls to its repository by casting this
 * to T, so T should be the deriving entity type.
 */
using GalraRo.Core;
using GalraRo.Data;
using System;
using System.Collections.Generic;

namespace GalraRo.Spring.Data
{
    [Serializable]
    public abstract class DomainBaseGeneric<T, R, Key> : ObjectBase where R : class, IRepositoryBase<T>
    {
        /// <summary>
        /// Shared by all instances of the same closed generic type; null until Repository is first
        /// read or set.
        /// </summary>
        [NonSerialized]
        private static R _repository;

        /// <summary>
        /// Another object of the container, such as a gateway, for the entity to use.
        /// </summary>
        protected static O GetObject<O>() => ObjectFactory.GetObject<O>();

        public static R Repository
        {
            get
            {
                R repository = _repository;
                // Resolved on the first read and reused afterwards; if null is assigned, the next
                // read resolves again.
                if (repository == null)
                {
                    repository = ObjectFactory.GetObject<R>();
                    _repository = repository;
                }
                return repository;
            }
            set
            {
                _repository = value;
            }
        }

        public virtual object As(Type type)
        {
            // Returns this unchanged when type is its exact runtime type; otherwise the object
            // must implement IConvertible, or an InvalidCastException is thrown.
            return Convert.ChangeType(this, type);
        }

        public virtual void Delete()
        {
            // The cast through object lets the compiler accept turning this into T; it fails at
            // runtime unless the instance really is a T.
            Repository.Delete((T)(object)this);
        }

        public virtual void Flush()
        {
            Repository.Flush();
        }

        public virtual T Get(Key codigo)
        {
            // Passes the runtime type, so a subclass asks the repository for its own type rather
            // than for T.
            return Repository.Get(GetType(), codigo);
        }

        public virtual bool Is(Type type)
        {
            // Exact type comparison: a subclass instance returns false when given its base type.
            return GetType() == type;
        }

        public virtual void Load(Key codigo)
        {
            // Fills this existing instance from the stored data rather than returning a new
            // object.
            Repository.Load((T)(object)this, codigo);
        }

        public virtual IList<T> LoadAll()
        {
            return Repository.LoadAll();
        }

        public virtual void SaveOrUpdate()
        {
            Repository.SaveOrUpdate((T)(object)this);
        }

        protected DomainBaseGeneric() { }
    }

    [Serializable]
    public abstract class DomainBaseRepository<T, R> : DomainBaseGeneric<T, R, int> where R : class, IRepositoryBase<T>
    {
        [NonSerialized]
        private static R _repository;

        /// <summary>
        /// Hides the base property with a separate cache; inherited methods such as Delete and
        /// SaveOrUpdate still use DomainBaseGeneric's Repository, so assigning this one does not
        /// change what they call.
        /// </summary>
        public static new R Repository
        {
            get
            {
                R repository = _repository;
                if (repository == null)
                {
                    repository = ObjectFactory.GetObject<R>();
                    _repository = repository;
                }
                return repository;
            }
            set
            {
                _repository = value;
            }
        }

        protected DomainBaseRepository() { }
    }

    [Serializable]
    public abstract class DomainBase<T, R, RE> : ObjectBase where R : class where RE : class
    {
        [NonSerialized]
        private static RE _rules;

        [NonSerialized]
        private static R _repository;

        protected DomainBase() { }

        protected DomainBase(object dynamicInstance)
        {
            this.DynamicInstance = dynamicInstance;
        }
        public static R Repository
        {
            get
            {
                R repository = _repository;
                if (repository == null)
                {
                    repository = ObjectFactory.GetObject<R>();
                    _repository = repository;
                }
                return repository;
            }
            set
            {
                _repository = value;
            }
        }

        /// <summary>
        /// Resolved and cached like Repository, but in its own field, so each can be resolved or
        /// replaced on its own.
        /// </summary>
        public static RE Rules
        {
            get
            {
                RE rules = _rules;
                if (rules == null)
                {
                    rules = ObjectFactory.GetObject<RE>();
                    _rules = rules;
                }
                return rules;
            }
            set
            {
                _rules = value;
            }
        }
    }

    [Serializable]
    public abstract class DomainBaseNoRules<T, R> : ObjectBase where R : class
    {
        [NonSerialized]
        private static R _repository;

        protected DomainBaseNoRules() { }

        protected DomainBaseNoRules(object dynamicInstance)
        {
            this.DynamicInstance = dynamicInstance;
        }
        public static R Repository
        {
            get
            {
                R repository = _repository;
                if (repository == null)
                {
                    repository = ObjectFactory.GetObject<R>();
                    _repository = repository;
                }
                return repository;
            }
            set
            {
                _repository = value;
            }
        }
    }
}
