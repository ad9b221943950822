/*
 * Runs onCreate at construction and onDispose on Dispose, so a using block wraps its body in
 * paired calls.
 */
using System;

public class UsingHelper : IDisposable
{
    public delegate void DVoid();
    private DVoid mOnDispose;
    public UsingHelper(DVoid onCreate, DVoid onDispose)
    {
        mOnDispose = onDispose;
        if (onCreate != null)
        {
            onCreate();
        }
    }

    public void Dispose()
    {
        if (mOnDispose != null)
        {
            mOnDispose();
        }
    }
}
