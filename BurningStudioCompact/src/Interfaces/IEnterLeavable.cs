/*
 * Pair of page calls; StartPage uses Enter to reset its look.
 */
namespace BurningStudioCompact.Interfaces {
	public interface IEnterLeavable {
		void Enter();
		void Leave();
	}
}
