/*
 * Void delegate types that take from zero to six arguments, plus CallbackReturn delegates that
 * return a T.
 */
namespace Common.Messenger
{
	
	public delegate void Callback();
	public delegate void Callback<T>(T arg1);
	public delegate void Callback<T,U>(T arg1, U arg2);
	public delegate void Callback<T,U,V>(T arg1, U arg2, V arg3);
	public delegate void Callback<T,U,V,W>(T arg1, U arg2, V arg3, W arg4);
	public delegate void Callback<T,U,V,W,X>(T arg1, U arg2, V arg3, W arg4, X arg5);

	public delegate void Callback<T,U,V,W,X,Y>(T arg1, U arg2, V arg3, W arg4, X arg5, Y arg6);

	/// <summary>
	/// 返回泛型
	/// </summary>
	/// <typeparam name="T">泛型</typeparam>
	public delegate T CallbackReturn<T>();
	/// <summary>
	/// The first type argument is the return type and the second is the argument type, the reverse
	/// order of Func&lt;U, T&gt;.
	/// </summary>
	public delegate T CallbackReturn<T,U>(U arg1);
}
