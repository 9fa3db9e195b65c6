/*
 * Serializable pair of an integer Id and a Name for a role.
 */
using System;

namespace GalraRo.Core.Security.Credentials
{
	[Serializable]
	public class Role
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
