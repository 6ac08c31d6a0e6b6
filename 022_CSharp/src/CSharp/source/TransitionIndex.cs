/*
 * Lists transition effects as one enum, covering no transition, wipes, clock, fades, irises,
 * dissolve, slides and diagonals.
 */
namespace SimpleBurnEngineManaged
{
    public enum TransitionIndex
    {
        /// <summary>
        /// Values are implicit and sequential, from kTransitionNone (0) to
        /// kTransitionDiagonalFromBR (20), so inserting a member shifts every value after it.
        /// </summary>
        kTransitionNone,
        kTransitionWipeFromLeft,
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
        kTransitionDiagonalFromBR
    };
};
