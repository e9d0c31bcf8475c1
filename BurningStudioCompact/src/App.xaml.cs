/*
 * Handles the "/exit" switch by ending the running process found by name; otherwise it shows a
 * splash screen and runs the App, writing any exception that escapes Run to the trace. OnStartup
 * allows one instance: it tries to take a named system-wide mutex without waiting. If another
 * instance already holds the mutex, this launch shuts itself down and brings the running process
 * to the front instead of opening a window.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Diagnostics;
using BurningStudioCompact.Classes;

namespace BurningStudioCompact {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {

		/// <summary>
		/// The "Global\\" prefix makes the mutex shared across sessions. It is created unowned, so
		/// ownership comes only from WaitOne in OnStartup.
		/// </summary>
		protected Mutex mutex = new Mutex(false, "Global\\" + RegistryAccess.MutexName);

		public App() {
			InitializeComponent();
		}

		[STAThread]
		public static void Main(string[] args) {
			// This is checked before the splash is created, so an exit request never shows any UI.
			if (args.Contains("/exit")) {
				ProcessHelper.FindAndKillProcess(RegistryAccess.ProcessName);
				return;
			}

			//Display Splash Screen
			SplashScreen splashScreen = new SplashScreen("images\\splash_burningstudioCompact.png");
			// Passing true closes the splash automatically once startup is done, so no other code
			// has to close it.
			splashScreen.Show(true);

			//Start Application
			var app = new App();
			try {
				app.Run();
			} catch (Exception ex) {
				Trace.WriteLine("Error starting Compact Mode:");
				Trace.WriteLine(ex.Message);
				Trace.WriteLine("Stacktrace:");
				Trace.WriteLine(ex.StackTrace);
			}
		}

		protected override void OnStartup(StartupEventArgs e) {
			Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
			DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

			// A timeout of 0 returns at once; false means another instance owns the mutex.
			if (!mutex.WaitOne(0, false)) {
				Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
				Current.Shutdown();

				ProcessHelper.FindAndSetForegroundProcess(RegistryAccess.ProcessName);
				return;
			}

			base.OnStartup(e);
		}

		private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
		}

		protected override void OnExit(ExitEventArgs e) {
			base.OnExit(e);
		}

		protected override void OnSessionEnding(SessionEndingCancelEventArgs e) {
			// Shutting down on logoff or system shutdown ends the app instead of leaving it open.
			Shutdown();
			base.OnSessionEnding(e);
		}
	}
}
