/*
 * Gives a responsible party's caption as its person's full name.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

  public static class IResponsibleExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    /// <summary>
    /// Neither responsible nor its Person is checked for null.
    /// </summary>
    public static string GetCaption(this IResponsible responsible) {
      return responsible.Person.GetFullName();
    }
    #endregion
  }
}
