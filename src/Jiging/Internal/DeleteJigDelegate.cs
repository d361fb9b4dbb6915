/*
 * Declares a delegate that receives the native-sized integer handle of a jig to delete.
 */
using System;

namespace Galmeria.CadInterop.Jiging.Internal;

internal delegate void DeleteJigDelegate(nint jig);
