// The namespaces that files name in using lines and take nothing from: the tables are global.
namespace Config { }
namespace Data { }
