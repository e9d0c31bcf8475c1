/*
 * Queues files and folders for the disc in the engine instance. A single file is added at once,
 * while a folder is walked recursively on its own BackgroundWorker. The list of running workers is
 * shared under a lock. Loading, shown by the progress indicator, stays true while any worker
 * remains in that list. After each change, UpdateStatus rebuilds the count labels and the
 * display's BACK and NEXT buttons. BACK aborts the workers while loading and otherwise clears the
 * queue. NEXT refuses to step while any worker is still listed.
 */
using System;
using System.Windows;
using BurningStudioSmart;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using Ash_Inet;

namespace BurningStudioCompact
{
	/// <summary>
	/// Interaction logic for FilesFoldersPage.xaml
	/// </summary>
	public partial class FilesFoldersPage : System.Windows.Controls.UserControl, Interfaces.IEnterLeavable, Interfaces.IButtonListener
	{
		protected BurningStudioSmart.BurningStudioSmart smartInstance;
		protected Display display;

		#region Background workers, etc.

		/// <summary>
		/// Workers that are still enumerating a folder. Every access takes the lock on this list. A
		/// worker leaves the list only in its completed handler.
		/// </summary>
		protected List<BackgroundWorker> backgroundWorkers = new List<BackgroundWorker>();

		#endregion

		public FilesFoldersPage(Display display, BurningStudioSmart.BurningStudioSmart smart)
		{
			this.InitializeComponent();
			smartInstance = smart;
			this.display = display;
		}

		#region IEnterLeavable Members

		public void Leave()
		{
			abortBackgroundWorkers();
		}

		/// <summary>
		/// This only requests cancellation. Each worker stays listed, and Loading stays true, until
		/// its completed handler runs.
		/// </summary>
		private void abortBackgroundWorkers()
		{
			lock (backgroundWorkers)
			{
				foreach (BackgroundWorker w in backgroundWorkers)
				{
					w.CancelAsync();
				}
			}
		}

		public void Enter()
		{
			UpdateStatus();
		}

		/// <summary>
		/// The page keeps no flag of its own: the indicator's visibility is the state. Setting
		/// false hides the indicator rather than collapsing it.
		/// </summary>
		public bool Loading
		{
			get { return ProgressIndicator.Visibility == Visibility.Visible; }

			set { ProgressIndicator.Visibility = value ? Visibility.Visible : Visibility.Hidden;
			}
		}


		#endregion

		/// <summary>
		/// Builds the count label, for example 3 files and 2 folders give "3 / 2", 0 files and 2
		/// folders give "2", and an empty queue gives an empty label.
		/// </summary>
		public void UpdateStatus()
		{
			int files = smartInstance.GetFileCount();
			int folders = smartInstance.GetFolderCount();

			string text = String.Empty;

			if (files > 0)
				text = files.ToString();

			if (folders > 0)
			{
				if (text.Length > 0)
					text += " / ";

				text += folders.ToString();
			}

			FilesFoldersCountLabel.Content = text;

			string filesText = String.Empty;
			string foldersText = String.Empty;

			// The word label follows the same order and separator, and uses the singular only for
			// a count of exactly 1.
			if (folders > 0)
			{
				if (folders == 1)
					foldersText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.XFolder", "Folder");
				else
					foldersText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.XFolders", "Folders");
			}

			if (files > 0)
			{
				if (files == 1)
					filesText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.File", "File");
				else
					filesText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.XFiles", "Files");
			}
			
			text = string.Empty;

			if (!string.IsNullOrEmpty(filesText))
				text += filesText;

			if (!string.IsNullOrEmpty(foldersText))
			{
				if(!string.IsNullOrEmpty(text))
					text += " / ";

				text += foldersText;
			}

			FilesFoldersLabel.Content = text;

			string backButtonText = null;

			// BACK is shown while loading, so an abort can be requested, or when anything is
			// queued, so the queue can be cleared. NEXT is hidden while loading.
			display.ShowBackButton = Loading || (files > 0 || folders > 0);
			display.ShowNextButton = !Loading;

			if (display.ShowBackButton)
			{
				if (Loading)
					backButtonText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.FilesFoldersPage.AddFolder.Abort", "ABORT");
				else
					backButtonText = Ash_Lang2.Interop.Lang._("BurningStudioCompact.FilesFoldersPage.AddFolder.Clear", "CLEAR");
			}

			// The content is only written when it differs. While BACK is hidden, its text is left
			// as it was.
			if (backButtonText != null && display.BackButton.Content.ToString() != backButtonText)
				display.BackButton.Content = backButtonText;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
		}

		#region IButtonListener Members

		public void NextButtonClick()
		{
			lock (backgroundWorkers)
			{
				// Stepping on while a folder is still being walked would leave the queue
				// incomplete, so the user is told to wait.
				if (backgroundWorkers.Count > 0)
				{
					MessageBox.Show(Ash_Lang2.Interop.Lang._("BurningStudioCompact.FilesFoldersPage.WaitForFilesAdded", "Wait until all files have been added."));
					return;
				}
			}

			smartInstance.WorkNextStep();
		}

		public void BackButtonClick()
		{
			if (Loading)
			{
				abortBackgroundWorkers();
			}
			else
			{
				// UpdateStatus afterwards hides BACK again, because both counts are now zero.
				smartInstance.RemoveFilesAndFolders();
				UpdateStatus();
			}
		}

		#endregion

		#region Adding files and folders

		public bool AddFile(string filename)
		{
			// The file goes to the disc root under its own name, for example C:\x\a.txt becomes
			// \a.txt. The engine's result is returned unchanged, and it is false for a disc path
			// already queued.
			bool bSuccess = smartInstance.AddFile(@"\" + Path.GetFileName(filename), new FileInfo(filename).Length, filename);

			UpdateStatus();

			return bSuccess;
		}

		public void AddFolder(string path)
		{
			UpdateStatus();

			BackgroundWorker w = new BackgroundWorker();
			w.WorkerSupportsCancellation = true;
			w.DoWork += new DoWorkEventHandler(enumFilesWorker_DoWork);
			w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(enumFilesWorker_RunWorkerCompleted);

			lock (backgroundWorkers)
			{
				backgroundWorkers.Add(w);
				// The worker is added and Loading is set under the same lock that the completed
				// handler uses. This way its count check always sees the added worker.
				this.Loading = true;
				UpdateStatus();
			}

			// The worker starts only after it is listed, so its completed handler always finds it
			// to remove.
			w.RunWorkerAsync(path);
		}

		void enumFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
			lock (backgroundWorkers)
			{
				backgroundWorkers.Remove(sender as BackgroundWorker);
				// Loading turns false only when the last running worker finishes.
				this.Loading = backgroundWorkers.Count > 0;
				UpdateStatus();
			}

			// A cancelled walk is not reported. Only an exception thrown by the walk is shown, and
			// files queued before it remain queued.
			if (e.Error != null)
				MessageBox.Show(Ash_Lang2.Interop.Lang._("BurningStudioCompact.FilesFoldersPage.AddFolder.Error", "Not all files could be added: %ERROR%").Replace("%ERROR%", e.Error.Message));
		}

		/// <summary>
		/// Queues the folder itself before its files, then recurses into each subfolder with its
		/// name appended. For example, C:\src\docs\img becomes \docs\img under a root of \docs.
		/// Cancellation is checked on entry and after each file and each subfolder, and it sets
		/// e.Cancel.
		/// </summary>
		protected void addFilesInFolder(string path, string discPath, BackgroundWorker worker, DoWorkEventArgs e)
		{
			if (worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			smartInstance.AddFolder(discPath);

			IEnumerable<string> files = Directory.EnumerateFiles(path);

			foreach (string file in files)
			{
				smartInstance.AddFile(Path.Combine(discPath, Path.GetFileName(file)), new FileInfo(file).Length, file);

				if (worker.CancellationPending)
				{
					e.Cancel = true;
					break;
				}
			}

			IEnumerable<string> folders = Directory.EnumerateDirectories(path);


			foreach (string folder in folders)
			{
				addFilesInFolder(folder, Path.Combine(discPath, Path.GetFileName(folder)), worker, e);

				if (worker.CancellationPending)
				{
					e.Cancel = true;
					break;
				}
			}
		}

		private void enumFilesWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string path = e.Argument as string;

			// The chosen folder becomes a top-level folder on the disc named after its last path
			// part, so C:\data\docs is queued as \docs.
			addFilesInFolder(path, @"\" + Path.GetFileName(path), sender as BackgroundWorker, e);
		}

		#endregion
	}
}
