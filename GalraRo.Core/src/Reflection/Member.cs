/*
 * Holds a resolved member, the object it was read from, and the value read.
 */
namespace GalraRo.Core.Reflection
{
	using System.Reflection;

	public class Member
	{
		public MemberInfo Info
		{
			get;
			set;
		}

		public object Source
		{
			get;
			set;
		}

		public object Value
		{
			get;
			set;
		}
	}
}
