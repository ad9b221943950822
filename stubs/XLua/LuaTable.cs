// Stand-in for xLua's LuaTable, written from the game's calls: a Lua table, whose values are
// given as C# values; a Lua function is given as the delegate type asked for, which calls it.
using System;
using System.Linq;
using System.Linq.Expressions;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaTable
    {
        readonly LuaEnv m_Env;
        internal readonly Table m_Table;

        internal LuaTable(LuaEnv env, Table table)
        {
            m_Env = env;
            m_Table = table;
        }

        public T Get<T>(string key)
        {
            return (T)ToClr(m_Env, m_Table.Get(key), typeof(T));
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            object v = value is LuaTable t ? t.m_Table : value;
            m_Table.Set(DynValue.FromObject(m_Env.m_Script, key), DynValue.FromObject(m_Env.m_Script, v));
        }

        /// <summary>A Lua value as the C# type asked for; nil gives the type's default.</summary>
        internal static object ToClr(LuaEnv env, DynValue value, Type type)
        {
            if (value.IsNil()) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (value.Type == DataType.Table && (type == typeof(LuaTable) || type == typeof(object))) return new LuaTable(env, value.Table);
            if (value.Type == DataType.Function && typeof(Delegate).IsAssignableFrom(type)) return ToDelegate(env, value, type);
            return value.ToObject(type);
        }

        static Delegate ToDelegate(LuaEnv env, DynValue function, Type type)
        {
            var invoke = type.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            Func<object[], Type, object> call = (a, returnType) =>
            {
                DynValue result = env.m_Script.Call(function, a);
                return returnType == typeof(void) ? null : ToClr(env, result, returnType);
            };
            Expression body = Expression.Invoke(Expression.Constant(call), args, Expression.Constant(invoke.ReturnType));
            if (invoke.ReturnType == typeof(void)) body = Expression.Block(typeof(void), body);
            else body = Expression.Convert(body, invoke.ReturnType);
            return Expression.Lambda(type, body, parameters).Compile();
        }
    }
}
