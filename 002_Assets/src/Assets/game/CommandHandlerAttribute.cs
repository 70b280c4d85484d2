using System;
using Assets.game.logic;
using DraneTro.Async;
using UnityEngine.Scripting;

namespace Assets.game {
  /// <summary>
  ///   Атрибут всех обработчиков команд (ICommandHandler). Обязывает реализовывать класс с empty-конструктором, для IoC +
  ///   CommandBus
  /// </summary>
  public class CommandHandlerAttribute : PreserveAttribute {
    public Type commandType {
      get;
      private set;
    }

    /// <summary>
    /// commandType names the command this handler serves; the Preserve base keeps the class from
    /// being stripped at build time.
    /// </summary>
    public CommandHandlerAttribute(Type commandType) {
      this.commandType = commandType;
    }
  }
}
