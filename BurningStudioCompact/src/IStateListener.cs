/*
 * Declares a collapse/expand handler delegate, two display backgrounds, and a listener that
 * receives StateInfo updates.
 */
using System;

namespace BurningStudioCompact {

	public delegate void CollapsedExpandedHandler(object sender, EventArgs e);

	public enum DisplayBackground { Normal, Red };
}

namespace BurningStudioCompact.Interfaces {

	public interface IStateListener {

		void UpdateState(BurningStudioSmart.BurningStudioSmart.StateInfo info);
	}
}
