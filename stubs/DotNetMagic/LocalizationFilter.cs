// Stand-in for Microsoft.Samples.LocalizationFilter: the designer component that limits which
// properties are localized; at run time it is only a component of the form's designer code.
using System.ComponentModel;

namespace Microsoft.Samples
{
    public class LocalizationFilter : Component
    {
    }
}
