namespace RalleLor.GuardTracker.Common.ObjectModel
{
	/// <summary>
	/// Lists the expansion boards a controller takes: only the models whose features depend on the
	/// board (DeviceFeatures: CCU825 S and S+ from firmware v0213) offer more than none.
	/// </summary>
	public static class ExtBoardProvider
	{
		public static ExtBoard GetDefaultExtBoard()
		{
			return ExtBoard.NotSet;
		}

		public static ExtBoard[] GetSupportedExtBoards(DeviceType deviceType, DeviceModification deviceModification,
			FirmwareVersion firmwareVersion)
		{
			if (deviceType == DeviceType.CCU825 && firmwareVersion == FirmwareVersion.v0213 &&
				(deviceModification == DeviceModification.S || deviceModification == DeviceModification.S_PLUS))
				return new[] { ExtBoard.NotSet, ExtBoard.E011, ExtBoard.E012, ExtBoard.E031 };

			return new[] { GetDefaultExtBoard() };
		}
	}
}
