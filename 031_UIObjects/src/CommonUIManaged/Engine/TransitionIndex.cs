/*
 * Enumerations of screen transition effects and audio DVD sort orders. Their numeric values are
 * either set explicitly or follow in sequence, so reordering the members changes what each stored
 * number means.
 */
using System;

namespace CommonUIManaged.Engine
{
    public enum TransitionIndex
    {
        kTransitionNone = 0,
        kTransitionWipeFromLeft = 1,
        /// <summary>
        /// Members after kTransitionWipeFromLeft count up by one from 1, so
        /// kTransitionDiagonalFromBR is 20.
        /// </summary>
        kTransitionWipeFromRight,
        kTransitionWipeFromTop,
        kTransitionWipeFromBottom,
        kTransitionClock,
        kTransitionCrossFade,
        kTransitionFadeOutIn,
        kTransitionIrisCircleIn,
        kTransitionIrisCircleOut,
        kTransitionIrisDiamondIn,
        kTransitionIrisDiamondOut,
        kTransitionDissolve,
        kTransitionSlideOnLeft,
        kTransitionSlideOnRight,
        kTransitionSlideOnTop,
        kTransitionSlideOnBottom,
        kTransitionDiagonalFromTL,
        kTransitionDiagonalFromTR,
        kTransitionDiagonalFromBL,
        kTransitionDiagonalFromBR,
    }
    /// <summary>
    /// Enum of Sorting methods for audio dvd...
    /// </summary>
    public enum SortMethodForAudioDVD
    {
        kSortByTitle = 0,
        kSortByArtist,
        kSortByGenre,
        kSortByAlbum,
        /// <summary>
        /// These aliases share values with the k-prefixed members, so NONE equals kSortByTitle (0)
        /// and the two names can be used interchangeably.
        /// </summary>
        NONE = kSortByTitle,
        ARTIST = kSortByArtist,
        GENRE = kSortByGenre,
        ALBUM = kSortByAlbum,
    }
}
