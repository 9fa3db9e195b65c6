/*
 * Generic repository contract for entity type T: lookup by id, listing by a property value,
 * counting, save, update and delete, plus a Flush member.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraRo.Data
{
	public interface IRepositoryBase<T>
	{
		#region Selecão

		T Get(object id);

		T Get(Type entityType, object id);

		IList<T> LoadAll();

		IList<T> List(string property, object key);

		/// <summary>
		/// Lists entities of another type, TEntity, rather than T.
		/// </summary>
		IList<TEntity> List<TEntity>(string property, object key);

		/// <summary>
		/// Fills an existing entity from the given id instead of returning a new one.
		/// </summary>
		void Load(T entity, object id);

		#endregion Selecão

		#region Contagem

		int Count();

		#endregion Contagem

		#region Métodos de Persistência

		void SaveOrUpdate(T entity);

		void Update(T entity);

		void Delete(T entity);

		#endregion Métodos de Persistência

		#region Cache
			
		void Flush();

		#endregion Cache
	}
}
