/*
 * Holds only the DiscType enumeration, whose two values are DVD and BD.
 */
using System.Windows;
using System.Windows.Threading;

using Lang = Ash_Lang2.Interop.Lang;
using BSC = BurningStudioCompact;
using BSC_I = BurningStudioCompact.Interfaces;
using BSC_C = BurningStudioCompact.Classes;
using BSC_BSSMain = BurningStudioSmart.BurningStudioSmart;

namespace BurningStudioCompact {
	public enum DiscType { DVD, BD };
}
