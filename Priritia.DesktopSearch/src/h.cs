/*
 * Fills the static fields of one type with delegates bound to methods looked up by metadata token.
 * dau adds a fixed offset to its argument to form a type token and resolves that token in the
 * first module of the executing assembly. Each non-public static field name, minus an optional
 * trailing percent sign, is Base64-decoded into a 32-bit value. Adding another fixed offset to
 * that value gives a method token. Static methods are bound directly, while instance methods get a
 * generated forwarding method whose first parameter is the receiver, typed as object. A failed
 * lookup or binding skips the field or ends the call without reporting it.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

public class h
{
    public static string TypeName = "{FE3C441D-DF9D-407b-917D-0B4471A8296C}";

    /// <summary>
    /// This is resolved once, when the type initializes, and every token lookup in dau uses this
    /// module.
    /// </summary>
    private static ModuleHandle module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;

    [Obfuscation]
    public static void dau(int proxyDelegateTypeToken)
    {
        Type type;
        try
        {
            type = Type.GetTypeFromHandle(module.ResolveTypeHandle(33554433 + proxyDelegateTypeToken));
        }
        catch
        {
            return;
        }

        foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
        {
            string name = field.Name;
            // A trailing '%' on the field name makes the forwarding method use callvirt instead of
            // call.
            bool virt = false;
            if (name.EndsWith("%"))
            {
                virt = true;
                name = name.TrimEnd(new char[] { '%' });
            }

            // The decoded name must give at least four bytes, which BitConverter reads in the
            // machine's byte order.
            uint metadataToken = BitConverter.ToUInt32(Convert.FromBase64String(name), 0);
            MethodInfo method;
            try
            {
                method = (MethodInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle((int)metadataToken + 167772161));
            }
            catch
            {
                continue;
            }

            Delegate obj;
            if (method.IsStatic)
            {
                try { obj = Delegate.CreateDelegate(field.FieldType, method); }
                catch (Exception) { continue; }
            }
            else
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Example: a method with two parameters gives length 3 and parameter types object,
                // p1, p2, so ldarg.0, ldarg.1 and ldarg.2 are emitted.
                int length = parameters.Length + 1;
                Type[] parameterTypes = new Type[length];
                parameterTypes[0] = typeof(object);
                for (int i = 1; i < length; i++)
                    parameterTypes[i] = parameters[i - 1].ParameterType;

                // The method is owned by the resolved type and skips visibility checks, so its
                // body can call methods that are not public.
                var _dynMethod = new DynamicMethod("", method.ReturnType, parameterTypes, type, true);
                ILGenerator iLGenerator = _dynMethod.GetILGenerator();
                iLGenerator.Emit(OpCodes.Ldarg_0);
                if (length > 1)
                    iLGenerator.Emit(OpCodes.Ldarg_1);
                if (length > 2)
                    iLGenerator.Emit(OpCodes.Ldarg_2);
                if (length > 3)
                    iLGenerator.Emit(OpCodes.Ldarg_3);
                if (length > 4)
                    for (int i = 4; i < length; i++)
                        iLGenerator.Emit(OpCodes.Ldarg_S, i);
                iLGenerator.Emit(virt ? OpCodes.Callvirt : OpCodes.Call, method);
                iLGenerator.Emit(OpCodes.Ret);
                try { obj = _dynMethod.CreateDelegate(type); }
                catch (Exception) { continue; }
            }

            // A null target suits a static field, and a failed assignment is ignored.
            try { field.SetValue(null, obj); }
            catch { }
        }
    }
}
