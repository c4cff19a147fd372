namespace GooglePlayGames
{
	using System;
	using GooglePlayGames.BasicApi;

	/// <summary>
	/// The hook a user can use to report progress using Android's Incremental
	/// Achievement API.
	/// </summary>
	/// <param name="id">Identifier for the achievement.</param>
	/// <param name="progress">
	/// Progress in percentage made since the last call to reportProgress.
	/// </param>
	/// <param name="callback">
	/// The callback to invoke when the result of reporting the progress is
	/// known. The success value given to the callback should be true if and
	/// only if reporting the progress is believed to be successful.
	/// </param>
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
