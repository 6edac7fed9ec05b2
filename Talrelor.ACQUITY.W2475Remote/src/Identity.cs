/*
 * Lazily builds one IdentityInfo from the executing assembly on first call and returns that cached
 * instance afterward.
 */
using System.Reflection;
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY
{
	public class Identity
	{
		public static IdentityInfo Info()
		{
			if (info == null)
				info = new IdentityInfo( Assembly.GetExecutingAssembly() );
			
			return info;
		}

		private static IdentityInfo info = null;
	}
}
