// The stand-in engine's placeholder rule for serialized arrays and lists (host API, not an engine
// type): a prefab holds at least as many entries as its code reads by a fixed index, so a
// placeholder's array or list holds that many blank entries. They are read off the code itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static readonly Dictionary<Module, Dictionary<int, int>> s_FixedSlots = new Dictionary<Module, Dictionary<int, int>>();
        static Dictionary<short, OpCode> s_OpCodes;

        /// <summary>How many entries of the array or list field the code of its assembly reads by a
        /// fixed index (the field loaded, a constant, then an element or get_Item): one more than the
        /// highest such index, at least one.</summary>
        static int FixedSlots(FieldInfo field)
        {
            Dictionary<int, int> slots;
            if (!s_FixedSlots.TryGetValue(field.Module, out slots))
                s_FixedSlots[field.Module] = slots = ReadFixedSlots(field.Module);
            int count;
            return slots.TryGetValue(field.MetadataToken, out count) ? count : 1;
        }

        static Dictionary<int, int> ReadFixedSlots(Module module)
        {
            var slots = new Dictionary<int, int>();
            Type[] types;
            try { types = module.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in types)
            {
                foreach (var method in type.GetMethods(all))
                    ReadFixedSlots(module, method, slots);
                foreach (var ctor in type.GetConstructors(all))
                    ReadFixedSlots(module, ctor, slots);
            }
            return slots;
        }

        /// <summary>Finds "ldfld F; ldc.i4 N; ldelem/ldelema or get_Item" in one method's IL.</summary>
        static void ReadFixedSlots(Module module, MethodBase method, Dictionary<int, int> slots)
        {
            byte[] il;
            try { il = method.GetMethodBody()?.GetILAsByteArray(); }
            catch (Exception) { return; }
            if (il == null) return;
            int field = 0, index = -1, step = 0;
            for (int pos = 0; pos < il.Length;)
            {
                OpCode op;
                if (!ReadOpCode(il, ref pos, out op)) return;
                int operand = pos, size = OperandSize(op, il, pos);
                pos += size;
                if (step == 2 && (op.Name.StartsWith("ldelem") || IsGetItem(module, op, il, operand)))
                {
                    int count;
                    if (!slots.TryGetValue(field, out count) || count < index + 1) slots[field] = index + 1;
                }
                if (op == OpCodes.Ldfld) { field = BitConverter.ToInt32(il, operand); step = 1; }
                else if (step == 1 && (index = Constant(op, il, operand)) >= 0) step = 2;
                else step = 0;
            }
        }

        static bool ReadOpCode(byte[] il, ref int pos, out OpCode op)
        {
            if (s_OpCodes == null)
            {
                s_OpCodes = new Dictionary<short, OpCode>();
                foreach (var f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var code = (OpCode)f.GetValue(null);
                    s_OpCodes[code.Value] = code;
                }
            }
            short value = il[pos++];
            if (value == 0xFE && pos < il.Length) value = unchecked((short)(0xFE00 | il[pos++]));
            return s_OpCodes.TryGetValue(value, out op);
        }

        static int OperandSize(OpCode op, byte[] il, int pos)
        {
            switch (op.OperandType)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8: case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, pos);
                default: return 4;
            }
        }

        /// <summary>The value an ldc.i4 form loads, or -1 for another opcode.</summary>
        static int Constant(OpCode op, byte[] il, int operand)
        {
            if (op == OpCodes.Ldc_I4_S) return (sbyte)il[operand];
            if (op == OpCodes.Ldc_I4) return BitConverter.ToInt32(il, operand);
            if (op.Value >= OpCodes.Ldc_I4_0.Value && op.Value <= OpCodes.Ldc_I4_8.Value) return op.Value - OpCodes.Ldc_I4_0.Value;
            return -1;
        }

        static bool IsGetItem(Module module, OpCode op, byte[] il, int operand)
        {
            if (op != OpCodes.Callvirt && op != OpCodes.Call) return false;
            try { return module.ResolveMethod(BitConverter.ToInt32(il, operand)).Name == "get_Item"; }
            catch (Exception) { return false; }
        }
    }
}
