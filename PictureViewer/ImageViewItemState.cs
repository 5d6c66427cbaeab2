/*
 * Enumerates the possible states of an image view item.
 */
namespace PictureViewer
{
    public enum ImageViewItemState
    {
        /// <summary>
        /// Normal is value 0, so it is the enum's default.
        /// </summary>
        Normal,
        Error,
        Loading
    }
}
