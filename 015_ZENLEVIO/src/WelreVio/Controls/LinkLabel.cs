namespace WelreVio.Controls
{
  /// <summary>
  /// A link label that keeps the stock link behaviour and marks its links with the hand cursor.
  /// </summary>
  public class LinkLabel : global::System.Windows.Forms.LinkLabel
  {
    public LinkLabel()
    {
      Cursor = global::System.Windows.Forms.Cursors.Hand;
    }
  }
}
