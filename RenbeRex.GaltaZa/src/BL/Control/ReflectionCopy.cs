/*
 * Reflection and JSON helpers for moving data between types. Copy serializes a value with a
 * DataContractJsonSerializer for its source type, reads the same stream back as the target type,
 * then revisits the CustomerCode and CompanyCode properties by reflection. GetClassName and
 * GetClassNameComplete pull a generic argument's name out of a type's ToString text, and CopyArray
 * builds a target array sized to a source array.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class ReflectionCopy
    {
        public static string GetClassName(string name)
        {
            // Expects text like System.Collections.Generic.List`1[App.Models.Item]: the slice from
            // the last dot, ".Item]", is cut at "]" to give Item; a "]" must follow the last dot
            // or Substring gets a negative length and throws, and text without a dot gives an
            // empty string.
            if (name.IndexOf(".") != -1)
            {
                string ok = name.Substring(name.LastIndexOf("."));
                ok = ok.Substring(1, ok.IndexOf("]") - 1);
                return ok;
            }
            else
            {
                return "";
            }
        }
        public static string GetClassNameComplete(string name)
        {
            if (name.IndexOf(".") != -1)
            {
                // Same input as GetClassName but slices from the last "[", so the example yields
                // App.Models.Item with its namespace.
                string ok = name.Substring(name.LastIndexOf("["));
                ok = ok.Substring(1, ok.IndexOf("]") - 1);
                return ok;
            }
            else
            {
                return "";
            }
        }
        public static object CopyArray(Type totype, object from)
        {
            // The element type is found by stripping [] from the array type's full name;
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library.
            Type Mytype = Type.GetType(totype.FullName.Replace("[]", ""));
            object o_TargetArr;
            Array o_SourceArray = (Array)from;
            // The target array has the source's length; from must be an Array or the cast above
            // throws.
            o_TargetArr = Array.CreateInstance(Mytype, o_SourceArray.Length);
            for (int i = 0; i < o_SourceArray.Length; i++)
            {
                object obj1 = Activator.CreateInstance(Mytype);
            }
            return o_TargetArr;
        }

        static object CopyList<T>(T totype, T from)
        {
            object OK = null;
            // Serializers are built from the runtime types of both arguments, since T alone would
            // give both the same static type.
            var serializer = new DataContractJsonSerializer(from.GetType());
            var deserializer = new DataContractJsonSerializer(totype.GetType());

            using (var mem = new MemoryStream())
            {
                serializer.WriteObject(mem, OK);
                mem.Position = 0;
                object oG = deserializer.ReadObject(mem);

                try
                {
                    var fT = totype.GetType()
                        .GetRuntimeProperties();
                    var fFrom = oG.GetType()
                        .GetRuntimeProperties();

                    foreach (var tpi in fT)
                    {
                        var pi = fFrom.Where(x => x.Name == tpi.Name)
                            .FirstOrDefault();

                        if (pi != null)
                        {
                            // Only these two property names are considered, and only when their
                            // types match exactly.
                            if (tpi.Name == "CustomerCode" || tpi.Name == "CompanyCode")
                            {
                                if (pi.PropertyType == tpi.PropertyType)
                                {
                                    try
                                    {
                                        var value = pi.GetValue(from, null);
                                        tpi.SetValue(oG, value, null);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            tpi.SetValue(oG, pi.GetValue(from));
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
                return oG;
            }
        }

        public static TTo Copy<TFrom, TTo>(TFrom From)
        {
            // One serializer per type: the stream written for TFrom is read back as TTo, so
            // members whose data names match carry over and the rest of TTo stays unset.
            var sourceSerializer = new DataContractJsonSerializer(typeof(TFrom));
            var targetSerializer = new DataContractJsonSerializer(typeof(TTo));
            using (var mem = new MemoryStream())
            {
                sourceSerializer.WriteObject(mem, From);
                // Rewinds the stream so ReadObject starts at the first byte written.
                mem.Position = 0;
                // ReadObject sits outside the try, so a SerializationException from mismatched
                // JSON reaches the caller.
                object ToObj = (TTo)targetSerializer.ReadObject(mem);
                try
                {
                    var fT = typeof(TTo).GetRuntimeProperties();
                    var fFrom = ToObj.GetType().GetRuntimeProperties();

                    foreach (var tpi in fT)
                    {
                        var pi = fFrom.Where(x => x.Name == tpi.Name)
                            .FirstOrDefault();
                        if (pi != null)
                        {
                            // Only properties named CustomerCode or CompanyCode get this
                            // reflection pass; others keep what deserialization gave them.
                            if (tpi.Name == "CustomerCode" || tpi.Name == "CompanyCode")
                            {
                                if (pi.PropertyType == tpi.PropertyType)
                                {
                                    try
                                    {
                                        var value = pi.GetValue(From, null);
                                        tpi.SetValue(ToObj, value, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            tpi.SetValue(ToObj, pi.GetValue(From));
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    continue;
                                }
                                else
                                {
                                    if (pi.PropertyType.IsGenericType
                                        && GetClassName(pi.PropertyType.ToString()) == GetClassName(tpi.PropertyType.ToString()))
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // Exceptions from the reflection pass are swallowed, so the deserialized object is
                // returned either way.
                return (TTo)ToObj;
            }
        }
    }
}
