/*
 * Holds only the DiscType enumeration, whose two values are DVD and BD.
 */
namespace BurningStudioCompact {
	public enum DiscType { DVD, BD };
}
