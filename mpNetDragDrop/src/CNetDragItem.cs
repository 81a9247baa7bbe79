namespace mpNetDragDrop
{
    /// <summary>
    /// One dragged row: the item type text (a NetDragItem name), its name and its id, as
    /// CNetDragCollection.ToXml writes them.
    /// </summary>
    public class CNetDragItem
    {
        public CNetDragItem(string Type, string Name, string Id)
        {
            this.Type = Type;
            this.Name = Name;
            this.Id = Id;
        }

        public string Type { get; }
        public string Name { get; }
        public string Id { get; }
    }
}
