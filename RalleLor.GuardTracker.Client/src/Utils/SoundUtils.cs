using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Client.Utils
{
	public static class SoundUtils
	{
		// При остановке воспроизведения (это актуально для повторяющегося воспроизведения)
		// состояние плеера сбрасывается. Если при этом плеер еще используется в другом месте
		// программы, принимая события об остановке воспроизведения, отличные от своих собственных,
		// происходит ошибка MCIERR_NONAPPLICABLE_FUNCTION. Попробуем избавиться от данной ошибки.
		// https://www.cyberforum.ru/winapi/thread1734900.html

		private static List<int> idList = new List<int>();

		/// <summary>
		/// Ids of repeated sounds are kept in idList so Handler replays only those and closes every
		/// other device.
		/// </summary>
		public static bool Play(string waveFile, bool repeat, out int id)
		{
			id = 0;
			var param = new WinApi.MCI_OPEN_PARMS();
			var play = new WinApi.MCI_PLAY_PARMS();

			// Задаем параметры воспроизведения и прочего.
			param.lpstrDeviceType = 0x20A;
			param.lpstrElementName = waveFile;
			if(WinApi.mciSendCommand_OPEN(0, WinApi.MCI_OPEN, 0x3200, ref param) != 0)
				return false;
			id = param.wDeviceID;
			// Completion notifications go to the window in Handle, which must be set before
			// playing for repeat to work.
			play.dwCallback = Handle;

			if(repeat)
				idList.Add(id);

			// Проигрываем.
			if(WinApi.mciSendCommand_PLAY(id, WinApi.MCI_PLAY, WinApi.MCI_NOTIFY, ref play) != 0)
			{
				// Если ошибка, то останавливаем.
				StopRepeated(id);
				return false;
			}
			return true;
		}

		private static void StopRepeated(int id)
		{
			if(idList.Contains(id))
			{
				idList.Remove(id);
				Stop(id);
			}
		}

		public static void Play(SoundId soundId)
		{
			var soundSettings = GTClient.Instance.Config.Settings.Sound;
			var soundConfig = soundSettings.GetSoundConfig(soundId);
			if(soundConfig != null && soundConfig.Enabled)
				Play(soundConfig.Path);
		}

		/// <summary>
		/// Plays once and returns the device id, or null when opening or playing fails.
		/// </summary>
		public static int? Play(string waveFile)
		{
			int id;
			if(Play(waveFile, false, out id))
				return id;
			return null;
		}

		public static void Stop(int? id)
		{
			if(id.HasValue)
			{
				idList.Remove(id.Value);
				WinApi.mciSendCommand(id.Value, WinApi.MCI_CLOSE, 0, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Called on a play-completion notification: repeated sounds seek to the start and play
		/// again, others are closed.
		/// </summary>
		public static void Handler(int id)
		{
			var param = new WinApi.MCI_PLAY_PARMS();
			param.dwCallback = Handle;

			if(idList.Contains(id))
			{
				// Если мы находим в idList (элемент) нашей функции, то повторяем.
				var seekParm = new WinApi.MCI_SEEK_PARMS();

				WinApi.mciSendCommand_SEEK(id, WinApi.MCI_SEEK, WinApi.MCI_SEEK_TO_START, ref seekParm);
				WinApi.mciSendCommand_PLAY(id, WinApi.MCI_PLAY, WinApi.MCI_NOTIFY, ref param);
			}
			else
				WinApi.mciSendCommand(id, WinApi.MCI_CLOSE, 0, IntPtr.Zero);
		}

		public static IntPtr Handle = IntPtr.Zero;
	}
}
