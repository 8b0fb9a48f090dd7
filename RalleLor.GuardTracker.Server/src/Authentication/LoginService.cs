/*
 * Authenticates users against the stored user list. Login hashes the supplied password with both
 * the current and the older CryptoUtils scheme and accepts a match on either, so users stored in
 * either format can sign in. AutoLogin picks a user by flags alone, with no credentials. Both
 * methods open a server session per call, read all users, and write an information record to the
 * server logger only on success.
 */
using System;
using System.Linq;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Authentication
{
	internal class LoginService : ILoginService
	{
		private readonly IDataSessionProvider dataSessionProvider;
		private readonly IServerLogger serverLogger;

		#region Constructors

		public LoginService(IDataSessionProvider dataSessionProvider, IServerLogger serverLogger)
		{
			this.dataSessionProvider = dataSessionProvider;
			this.serverLogger = serverLogger;
		}

		#endregion

		#region ILoginService Members

		LoginInfo ILoginService.Login(UserCredentials credentials)
		{
			// Both forms are computed before the session opens and compared ordinally against the
			// stored value below.
			string passwordEncrypted = CryptoUtils.EncryptPassword(credentials.Password);
			string passwordEncryptedOld = CryptoUtils.EncryptPasswordOld(credentials.Password);

			using (IElementSession session = dataSessionProvider.CreateServerSession())
			{
				IUser[] users = session.GetElements<IUser>();
				foreach (var user in users)
				{
					// The first user whose login matches decides the outcome; later users with the
					// same login are never examined.
					if (!user.AreLoginsEquals(credentials.Username))
						continue;

					LoginInfo loginInfo;

					if (String.Equals(user.Password, passwordEncrypted, StringComparison.Ordinal) ||
						String.Equals(user.Password, passwordEncryptedOld, StringComparison.Ordinal))
					{
						loginInfo = new LoginInfo
						{
							Result = LoginResult.Success,
							UserId = user.Id
						};

						serverLogger.AddRecord(string.Format(GTLocalizer.GetString(GTStringId.LogFmt_Login), user.Login), RecordType.Information);
					}
					else
					{
						loginInfo = new LoginInfo
						{
							Result = LoginResult.InvalidPassword
						};
					}

					// A wrong password yields InvalidPassword with no UserId, and nothing is
					// logged.
					return loginInfo;
				}
			}

			return new LoginInfo
			{
				Result = LoginResult.UserNotFound
			};
		}

		LoginInfo ILoginService.AutoLogin()
		{
			using (IElementSession session = dataSessionProvider.CreateServerSession())
			{
				IUser[] users = session.GetElements<IUser>();
				// Admin accounts are excluded even when flagged for auto login; if several users
				// qualify, the first in session order wins.
				IUser user = users.FirstOrDefault(item => !item.AdminRights && item.AutoLogin);
				if (user == null)
				{
					return new LoginInfo
					{
						Result = LoginResult.UserNotFound
					};
				}

				var loginInfo = new LoginInfo
				{
					Result = LoginResult.Success,
					UserId = user.Id
				};

				serverLogger.AddRecord(string.Format(GTLocalizer.GetString(GTStringId.LogFmt_AutoLogin), user.Login), RecordType.Information);

				return loginInfo;
			}
		}

		#endregion
	}
}
