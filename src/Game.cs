/*
 * Root game state that groups publisher data, content, catalog, player and the current level, each
 * created empty.
 */
using System;

[Serializable]
public class Game
{
    #region Properties

    public PublisherData publisherData = new PublisherData();
    public ContentData contentData = new ContentData();
    public Catalog catalog = new Catalog();
    public Player player = new Player();
    public Level level = new Level();

    #endregion
}
