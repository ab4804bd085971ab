/*
 * Plain data for a pop-up: its type, title, message and an optional action to run on close.
 */
using System;

[Serializable]
public class PopUpData
{
   #region Properties

   public PopUpType type;
   public string title;
   public string message;
   /// <summary>
   /// May be null, in which case closing the pop-up only hides it.
   /// </summary>
   public Action onClose;

   #endregion

   #region Constructors

   public PopUpData(
      PopUpType type,
      string title,
      string message,
      Action onClose = null
      )
   {
      this.type = type;
      this.title = title;
      this.message = message;
      this.onClose = onClose;
   }

   #endregion
}
