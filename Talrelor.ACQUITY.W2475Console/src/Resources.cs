/*
 * Gives this console a resource manager named after the identity's console assembly, built once by
 * Initialize and then read by GetString and GetICSEnumeration through static fields.
 */
#region Using directives
using System;
using System.Reflection;
using System.Resources;
using Talrelor.ACQUITY.Utilities;
#endregion

namespace Talrelor.ACQUITY
{
    [InitializeResourcesAttribute]
    internal class Resources : AcquityResources
    {		
        public new static void Initialize(Assembly _assembly)
        {
			// Later calls are skipped once a manager exists, so a different assembly passed later
			// is ignored.
			if (resourceManager == null)
			{            
			    assembly = _assembly;
			    // Uses the identity read by the field initializer; the refresh below does not
			    // rename the manager.
			    name = "Talrelor.ACQUITY." + identityInfo.ConsoleAssy;
				
			    SetCulture();
			    resourceManager = new ResourceManager(name, assembly);
                identityInfo = Identity.Info();

				AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
			}
        }

		public new static String GetString(String resourceName)
		{
			// The manager is passed by ref so the shared helper can create or replace it.
			return AcquityResources.GetString(resourceName, name, assembly, ref resourceManager);
		}

        public static string GetICSEnumeration(string typeName, string id)
        {
            return AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, typeName, id);
        }

        private static ResourceManager resourceManager = null;
        private static Assembly        assembly = null;
        private static String          name = null;
        private static IdentityInfo    identityInfo = Identity.Info();
    }
}
