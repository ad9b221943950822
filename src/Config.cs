// The namespaces that files name in using lines and take nothing from: the tables are global.
namespace Config { }
namespace ConfigData { }
namespace Data { }
namespace EConfig { }
namespace ExcelConfig { }
namespace Rennolia.Game { }
