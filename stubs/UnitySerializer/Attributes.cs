// Stand-in for the UnitySerializer package: the attributes that mark what is saved.
using System;

/// <summary>
/// Marks a field (private ones included) that the serializer saves.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class SerializeThis : Attribute
{
}

/// <summary>
/// Marks a member that the serializer leaves out.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Event)]
public class DoNotSerialize : Attribute
{
}
