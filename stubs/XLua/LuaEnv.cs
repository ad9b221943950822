// Stand-in for xLua's LuaEnv, written from the game's calls: a Lua state. The Lua code runs in
// MoonSharp, a Lua interpreter written in C#; `require` asks the loaders added with AddLoader.
using System.Collections.Generic;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    public class LuaEnv
    {
        /// <summary>Gives the bytes of the Lua file a module name stands for, or null.</summary>
        public delegate byte[] CustomLoader(ref string filepath);

        readonly List<CustomLoader> m_Loaders = new List<CustomLoader>();
        internal readonly Script m_Script;

        public LuaTable Global { get; }

        public LuaEnv()
        {
            m_Script = new Script();
            m_Script.Options.ScriptLoader = new LoaderBridge(this);
            Global = new LuaTable(this, m_Script.Globals);
        }

        public void AddLoader(CustomLoader loader)
        {
            m_Loaders.Add(loader);
        }

        /// <summary>Runs a chunk of Lua and gives what it returns.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            DynValue result = m_Script.DoString(chunk, env == null ? null : env.m_Table, chunkName);
            if (result.Type == DataType.Tuple)
            {
                var values = new object[result.Tuple.Length];
                for (int i = 0; i < values.Length; i++) values[i] = LuaTable.ToClr(this, result.Tuple[i], typeof(object));
                return values;
            }
            return result.IsVoid() ? new object[0] : new[] { LuaTable.ToClr(this, result, typeof(object)) };
        }

        public LuaTable NewTable()
        {
            return new LuaTable(this, new Table(m_Script));
        }

        public void Dispose()
        {
            m_Loaders.Clear();
        }

        byte[] Find(string module)
        {
            foreach (var loader in m_Loaders)
            {
                string path = module;
                byte[] bytes = loader(ref path);
                if (bytes != null) return bytes;
            }
            return null;
        }

        /// <summary>Hands MoonSharp's `require` on to the loaders.</summary>
        class LoaderBridge : ScriptLoaderBase
        {
            readonly LuaEnv m_Env;

            public LoaderBridge(LuaEnv env) { m_Env = env; }

            public override string ResolveModuleName(string modname, Table globalContext)
            {
                return m_Env.Find(modname) != null ? modname : null;
            }

            public override bool ScriptFileExists(string name)
            {
                return m_Env.Find(name) != null;
            }

            public override object LoadFile(string file, Table globalContext)
            {
                return Encoding.UTF8.GetString(m_Env.Find(file));
            }
        }
    }
}
