/*
 * Holds the description of one breakpoint icon: its image index, breakpoint type, enabled,
 * disabled or hit state, and master or slave role. All four values are set in the constructor and
 * exposed only through read-only properties, so an instance never changes after it is built.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// Image description of a complex breakpoint
    /// </summary>
    public class ImageInfo
    {
        #region Get Images
        public int ImageIndex { get { return _imageIndex; } }
        public ComplexBkpntType Type { get { return _type; } }
        public BkpntEnDisDone EnabledDisabledHit { get { return _enabledDisabledHit; } }
        public BkpntMasterSlave MasterSlave { get { return _masterSlave; } }
        #endregion
        #region  Member Data
        int _imageIndex;
        ComplexBkpntType _type;
        BkpntEnDisDone _enabledDisabledHit;
        BkpntMasterSlave _masterSlave;
        #endregion
        #region Constructor

        /// <summary>
        /// Arguments are stored as given, without any checks.
        /// </summary>
        public ImageInfo(int imageIndex, ComplexBkpntType type, BkpntEnDisDone enabledDisabled, BkpntMasterSlave masterSlave)
        {
            _imageIndex = imageIndex;
            _type = type;
            _enabledDisabledHit = enabledDisabled;
            _masterSlave = masterSlave;
        }
        #endregion
    }
}
