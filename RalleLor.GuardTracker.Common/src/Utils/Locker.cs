using System.Threading;

namespace RalleLor.GuardTracker.Common.Utils
{
	/// <summary>
	/// Лочит объект
	/// НЕ ПОТОКОБЕЗОПАСЕН!
	/// </summary>
	public class Locker
	{
		private int val;

		/// <summary>
		/// Флаг блокировки
		/// </summary>
		public bool IsLocked
		{
			get { return val > 0; }
		}

		public void Lock()
		{
			val++;
		}

		public void Unlock()
		{
			// Extra Unlock calls are ignored, so the nesting count never drops below zero.
			if (val > 0) val--;
		}
	}
}
