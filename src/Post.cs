/*
 * Content post with id, timestamp, title and body, filled through one constructor and held in
 * ContentData's tips list.
 */
using System;

[Serializable]
public class Post
{
   #region Properties

   public string id;
   public DateTime timestamp;
   public string title;
   public string content;

   #endregion

   #region Constructor

   public Post(
      string id,
      DateTime timestamp, 
      string title, 
      string content
      )
   {
      this.id = id;
      this.timestamp = timestamp;
      this.title = title;
      this.content = content;
   }

   #endregion
}
