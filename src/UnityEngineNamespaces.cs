// The engine's namespaces that files name in `using` lines only and use nothing from: declared
// empty here, so that those lines compile (the engine stand-in has no types in them).
namespace UnityEngine.Assertions { }
namespace UnityEngine.Rendering { }
namespace UnityEngine.Audio { }
namespace UnityEngine.AI { }
