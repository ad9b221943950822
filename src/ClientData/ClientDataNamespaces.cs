// Namespaces that files name only in using lines, with nothing in them that the code uses.
namespace ClientData.World { }
namespace ClientData.Define { }
namespace ClientData.Competition { }
namespace ClientData.RoleData.Achievement { }
