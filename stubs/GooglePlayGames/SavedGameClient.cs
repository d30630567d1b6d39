// Stand-in for Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): each saved game is
// a real file in Application.persistentDataPath/savedgames (<name>.data), with its metadata beside it
// (<name>.meta, JSON), so open, commit, read, list and delete work for real. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		/// <summary>
		/// Unlike the SDK's enum, there is no TimeoutError, which the SDK numbers -1.
		/// </summary>
		Success = 1,
		InternalError = -2,
		AuthenticationError = -3,
		BadInputError = -4,
	}

	public enum SelectUIStatus
	{
		SavedGameSelected = 1,
		UserClosedUI = 2,
	}

	public enum ConflictResolutionStrategy { UseMostRecentlySaved = 2 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public class SavedGameMetadataUpdate
	{
		SavedGameMetadataUpdate(string description, TimeSpan? playedTime)
		{
			UpdatedDescription = description;
			UpdatedPlayedTime = playedTime;
		}

		internal string UpdatedDescription { get; }
		internal TimeSpan? UpdatedPlayedTime { get; }

		public class Builder
		{
			string _description;
			TimeSpan? _playedTime;

			public Builder WithUpdatedDescription(string description)
			{
				_description = description;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
			{
				_playedTime = playedTime;
				return this;
			}

			public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate(_description, _playedTime);
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
		void Delete(ISavedGameMetadata metadata);
	}

	sealed class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
		public string Description { get; set; } = "";
		public TimeSpan TotalTimePlayed { get; set; }
		public DateTime LastModifiedTimestamp { get; set; }
		/// <summary>Set by an open; read and commit need it.</summary>
		public bool IsOpen { get; set; }

		public override string ToString() => Filename;
	}

	/// <summary>What the .meta file holds.</summary>
	sealed class MetadataFile
	{
		public string Description { get; set; }
		public long TotalTimePlayedTicks { get; set; }
		public DateTime LastModified { get; set; }
	}

	sealed class SavedGameClient : ISavedGameClient
	{
		// The service's own rule for names: 1 to 100 of these characters.
		static readonly Regex ValidName = new Regex("^[A-Za-z0-9._~-]{1,100}$");

		readonly PlayGamesPlatform _platform;

		internal SavedGameClient(PlayGamesPlatform platform) { _platform = platform; }

		static string Folder => Path.Combine(Application.persistentDataPath, "savedgames");
		static string DataPath(string name) => Path.Combine(Folder, name + ".data");
		static string MetaPath(string name) => Path.Combine(Folder, name + ".meta");

		bool SignedIn => _platform.localUser.authenticated;

		/// <summary>Opens the named game; a name never committed opens as a new, empty game.</summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// A null callback is ignored and a null filename is reported as BadInputError, where
			// the plugin's own client throws on either.
			if (callback == null)
				return;
			if (!SignedIn)
			{
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (filename == null || !ValidName.IsMatch(filename))
			{
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			// The source and resolutionStrategy arguments are ignored: with one local copy per
			// name there is no cache to bypass and no conflict to resolve, unlike on the service.
			SavedGameMetadata meta;
			try
			{
				meta = ReadMetadata(filename) ?? new SavedGameMetadata { Filename = filename };
			}
			catch (Exception)
			{
				callback(SavedGameRequestStatus.InternalError, null);
				return;
			}
			meta.IsOpen = true;
			callback(SavedGameRequestStatus.Success, meta);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			// Here too a null callback is ignored, where the plugin throws.
			if (completedCallback == null)
				return;
			var meta = metadata as SavedGameMetadata;
			if (!SignedIn)
			{
				completedCallback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (meta == null || !meta.IsOpen)
			{
				completedCallback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			try
			{
				string path = DataPath(meta.Filename);
				completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
			}
			catch (Exception)
			{
				completedCallback(SavedGameRequestStatus.InternalError, null);
			}
		}

		/// <summary>Writes the data and the updated metadata; the game is closed afterwards, as after
		/// a real commit.</summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var meta = metadata as SavedGameMetadata;
			SavedGameRequestStatus status;
			SavedGameMetadata result = null;
			// Null metadata, update or data give BadInputError here, and a null callback is
			// skipped, where the plugin's client throws.
			if (!SignedIn)
				status = SavedGameRequestStatus.AuthenticationError;
			else if (meta == null || !meta.IsOpen || updateForMetadata == null || updatedBinaryData == null)
				status = SavedGameRequestStatus.BadInputError;
			else
			{
				try
				{
					result = new SavedGameMetadata
					{
						Filename = meta.Filename,
						Description = updateForMetadata.UpdatedDescription ?? meta.Description,
						TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? meta.TotalTimePlayed,
						LastModifiedTimestamp = DateTime.Now,
					};
					Directory.CreateDirectory(Folder);
					File.WriteAllBytes(DataPath(result.Filename), updatedBinaryData);
					var file = new MetadataFile
					{
						Description = result.Description,
						TotalTimePlayedTicks = result.TotalTimePlayed.Ticks,
						LastModified = result.LastModifiedTimestamp,
					};
					File.WriteAllText(MetaPath(result.Filename), JsonSerializer.Serialize(file));
					meta.IsOpen = false;
					status = SavedGameRequestStatus.Success;
				}
				catch (Exception)
				{
					result = null;
					status = SavedGameRequestStatus.InternalError;
				}
			}
			callback?.Invoke(status, result);
		}

		/// <summary>Every committed game in the folder.</summary>
		public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
		{
			// The source argument is ignored here, as in the open call.
			if (callback == null)
				return;
			var list = new List<ISavedGameMetadata>();
			if (!SignedIn)
			{
				callback(SavedGameRequestStatus.AuthenticationError, list);
				return;
			}
			try
			{
				if (Directory.Exists(Folder))
				{
					string[] metas = Directory.GetFiles(Folder, "*.meta");
					Array.Sort(metas, StringComparer.Ordinal);
					foreach (string path in metas)
					{
						SavedGameMetadata meta = ReadMetadata(Path.GetFileNameWithoutExtension(path));
						if (meta != null)
							list.Add(meta);
					}
				}
			}
			catch (Exception)
			{
				callback(SavedGameRequestStatus.InternalError, new List<ISavedGameMetadata>());
				return;
			}
			callback(SavedGameRequestStatus.Success, list);
		}

		/// <summary>Removes the game's data and metadata; like the real call it needs an opened game
		/// and reports nothing.</summary>
		public void Delete(ISavedGameMetadata metadata)
		{
			var meta = metadata as SavedGameMetadata;
			if (!SignedIn || meta == null || !meta.IsOpen)
				return;
			try
			{
				File.Delete(DataPath(meta.Filename));
				File.Delete(MetaPath(meta.Filename));
				meta.IsOpen = false;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>The committed game's metadata, null when there is none.</summary>
		static SavedGameMetadata ReadMetadata(string name)
		{
			string metaPath = MetaPath(name);
			if (!File.Exists(metaPath) || !File.Exists(DataPath(name)))
				return null;
			var file = JsonSerializer.Deserialize<MetadataFile>(File.ReadAllText(metaPath));
			if (file == null)
				return null;
			return new SavedGameMetadata
			{
				Filename = name,
				Description = file.Description ?? "",
				TotalTimePlayed = TimeSpan.FromTicks(file.TotalTimePlayedTicks),
				LastModifiedTimestamp = file.LastModified,
			};
		}
	}
}
