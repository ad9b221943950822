using System;
using System.Runtime.CompilerServices;

namespace SeldaLor
{
    /// <summary>
    /// 在有 TResult 参数的异步操作完成时调用的回调。 
    /// 泛型类型参数 TResutl 特定于要传递的结果对象。 
    /// 此结果对象封装异步操作的结果。  
    /// 通过迭代或 EndTResult 获取结果对象。
    /// </summary>
    /// <typeparam name="TResutl"></typeparam>
    /// <param name="result"></param>
    internal delegate void AsyncCallback<TResutl>(TResutl result) where TResutl : IAsyncResult;
    /// <summary>
    /// 在异步操作完成时调用的回调。 
    /// 致多个异步 API 和方法（如 BeginExecuteReader）中请求指定调用 
    /// AsyncCallback 委托
    /// </summary>
    /// <param name="result"></param>
    internal delegate void AsyncCallback(IAsyncResult result);
}
