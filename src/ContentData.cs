/*
 * Content loaded from title data: a list of tip posts that ContentDataService parses from JSON.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ContentData
{
   #region Properties

   public List<Post> tips = new List<Post>();

   #endregion
}
