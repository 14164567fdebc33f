// Stand-ins for the UnityScript runtime namespaces that the converted scripts import: one empty
// class each, so that the imports resolve.
namespace Boo.Lang.Runtime
{
    public class Imported
    {
    }
}

namespace UnityScript.Lang
{
    public class Imported
    {
    }
}
