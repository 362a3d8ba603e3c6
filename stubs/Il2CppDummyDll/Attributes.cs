// Stand-in for the Il2CppDummyDll attributes that a decompiler leaves on the game's classes; they carry strings only.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All)] public class TokenAttribute : Attribute { public string Token; }
    [AttributeUsage(AttributeTargets.All)] public class AddressAttribute : Attribute { public string RVA, Offset, VA, Slot; }
    [AttributeUsage(AttributeTargets.All)] public class FieldOffsetAttribute : Attribute { public string Offset; }
}
