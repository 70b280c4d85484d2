using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game {
  /// <summary>
  /// Attribute lookup that works under IL2CPP, where reading custom attributes by reflection is
  /// unreliable. Once MarkGenerated has been called (IL2CPPGenerated.Register), the entries given
  /// to Register are the whole answer and a type with no entry has none; before that, the lookup
  /// reads the attributes by reflection.
  /// </summary>
  public static class GetCustomAttributesHack<TAttr> where TAttr : Attribute {
    private static readonly Dictionary<Type, TAttr[]> s_registered = new Dictionary<Type, TAttr[]>();
    private static bool s_generated;

    public static void MarkGenerated() {
      s_generated = true;
    }

    /// <summary>
    /// A second entry for the same type replaces the first.
    /// </summary>
    public static void Register(Type type, TAttr[] attributes) {
      s_registered[type] = attributes;
    }

    public static TAttr[] GetCustomAttributes(Type type) {
      if (s_generated) {
        TAttr[] attributes;
        return s_registered.TryGetValue(type, out attributes) ? attributes : new TAttr[0];
      }

      return type.GetCustomAttributes(typeof(TAttr), true).Cast<TAttr>().ToArray();
    }
  }
}
