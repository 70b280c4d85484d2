/*
 * Three empty InvalidOperationException subclasses; catching InvalidOperationException also
 * catches each of them.
 */
using System;

namespace Assets.game {
  internal class NoEnoughtTicketException : InvalidOperationException { }

  internal class NoEnoughtGoldException : InvalidOperationException { }

  internal class NoInternetException : InvalidOperationException { }
}
