/*
 * Plain value struct whose four UInt32 fields start at zero by default.
 */
using System;

namespace SeldaLor.Utilities
{
    /// <summary>
    ///  4个32位无符号整数组成的结构体
    /// </summary>
    internal struct ABCDStruct
    {
        public UInt32 A;
        public UInt32 B;
        public UInt32 C;
        public UInt32 D;
    }
}
