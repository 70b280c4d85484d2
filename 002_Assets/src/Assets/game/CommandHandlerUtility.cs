/*
 * Scans every type in each loaded assembly and returns those that carry CommandHandlerAttribute,
 * checked through GetCustomAttributesHack. The LINQ query is deferred, so each enumeration
 * rescans.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game {
  public static class CommandHandlerUtility {
    public static IEnumerable<Type> ResolveCommandHandlers() {
      return from asm in AppDomain.CurrentDomain.GetAssemblies() from x in asm.GetTypes() where GetCustomAttributesHack<CommandHandlerAttribute>.GetCustomAttributes(x).Length > 0 select x;
    }
  }
}
