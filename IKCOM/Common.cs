/*
 * Enumerations shared across the namespace; every one except MouseHandlingMode gives explicit
 * integer values, and MouseHandlingMode takes default numbering from zero.
 */
using System.ComponentModel;

namespace IKCOM
{
    public enum SERVICE_NAME
    {
        CONVERTER = 0,
        VIEW = 1,
        FINAL = 2,
        API = 3
    }

    public enum ERROR_TYPE
    {
        SYSTEM = 0,
        DATABASE = 1,
        NORMAL = 2,
        PDF = 3,
        UPLOAD = 4,
        CONVERT = 5

    }

    public enum LEVEL
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        CRITICAL =3
    }

    public enum MouseHandlingMode
    {
        None,
        Panning,
        Zooming,
        Drawing,
        Selecting,
        Adorner,
        Capture,
        DragZoom
    }
    public enum FAVORITE_FLAG
    {
        /// <summary>
        /// Each flag carries a Description attribute string, which can be read back by reflection.
        /// </summary>
        [Description("#FF275EFC")]
        ALL = 0,
        [Description("#FF275EFF")]
        TeamShare = 1,
        [Description("#FF72B21B")]
        Personal = 2
    }
}
