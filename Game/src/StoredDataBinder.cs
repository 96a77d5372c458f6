using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

/// <summary>
/// Lets BinaryFormatter build only the listed types from stored player data; any other type name
/// throws. Assembly names are left out of the comparison, so data written by another build binds.
/// </summary>
public sealed class StoredDataBinder : SerializationBinder
{
    private readonly Type[] allowed;

    public StoredDataBinder(params Type[] allowed)
    {
        this.allowed = allowed;
    }

    public override Type BindToType(string assemblyName, string typeName)
    {
        foreach (Type type in allowed)
        {
            if (withoutAssemblies(type.FullName) == withoutAssemblies(typeName)) { return type; }
        }
        throw new SerializationException("Unexpected type: " + typeName);
    }

    // "List`1[[System.Byte, mscorlib, Version=4.0.0.0, ...]]" gives "List`1[[System.Byte]]".
    private static string withoutAssemblies(string typeName)
    {
        return Regex.Replace(typeName, @",[^\[\]]*\]", "]");
    }
}
