namespace BurningStudioCompact.Interfaces {
	/// <summary>
	/// Interface, welches von allen Klassen implementiert werden kann, so dass die Klasse Button-Ereignisse empfangen kann.
	/// </summary>
	public interface IButtonListener {

		/// <summary>
		/// Der Benutzer hat auf weiter geklickt.
		/// </summary>
		void NextButtonClick();

		/// <summary>
		/// Der Benutzer hat auf zurück geklickt.
		/// </summary>
		void BackButtonClick();
	}
}
