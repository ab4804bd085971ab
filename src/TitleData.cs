/*
 * A serializable record of a name with an image URL and a link URL.
 */
using System;

[Serializable]
public class TitleData
{
   #region Properties

   public string name;
   public string imageURL;
   public string linkURL;

   #endregion
}
