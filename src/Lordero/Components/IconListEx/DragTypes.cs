namespace Lordero.Components
{
    /// <summary>
    /// Values of IconListEx.DragType, which is an int.
    /// </summary>
    public static class IconListDragType
    {
        public const int None = 0;
    }
}

namespace Lordero.Components.IconListEx
{
    /// <summary>
    /// Values of IconListEx.DragType: an internal move of icons, or files dropped from outside.
    /// </summary>
    public static class DragTypes
    {
        public const int Internal = 1;
        public const int External = 2;
    }
}
