// Compiled with src, not with the stubs: the namespaces that src names only in `using` lines
// (the EasyMobile plug-in, Unity Ads, Unity's serialization attributes).
namespace EasyMobile { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.Serialization { }
