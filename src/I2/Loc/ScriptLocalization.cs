/*
 * Gives typed, static access to localized text. Each property passes a fixed term key to Get, and
 * Get asks LocalizationManager.GetTermTranslation for the translation. Nothing is cached here, so
 * every read runs a fresh lookup.
 */
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// Every property goes through this method. It can also be called directly with any term
        /// key that has no property.
        /// </summary>
        public static string Get(string Term) { return LocalizationManager.GetTermTranslation(Term); }
        /// <summary>
        /// The string literal is the term key and matches the property name exactly. Changing the
        /// literal points the property at a different term, while renaming the property leaves the
        /// lookup unchanged.
        /// </summary>
        public static string TextWouldYouLikeToShare { get { return Get ("TextWouldYouLikeToShare"); } }
        public static string TextYesv { get { return Get ("TextYesv"); } }
        public static string TextLater { get { return Get ("TextLater"); } }
        public static string TextCheckConnectionReload { get { return Get ("TextCheckConnectionReload"); } }
        public static string TextCodeNotFound { get { return Get ("TextCodeNotFound"); } }
        /// <summary>
        /// The property and key keep the same spelling, including the trailing v. A property only
        /// resolves if the localization data holds this exact term string.
        /// </summary>
        public static string TextEnjoyingBounsyv { get { return Get ("TextEnjoyingBounsyv"); } }
        public static string TextConnectionFailed { get { return Get ("TextConnectionFailed"); } }
        public static string TextFailedv { get { return Get ("TextFailedv"); } }
        public static string TextForEvery2FriendUnlockFree { get { return Get ("TextForEvery2FriendUnlockFree"); } }
        public static string TextNoThanks { get { return Get ("TextNoThanks"); } }
        public static string TextPlayInstantly { get { return Get ("TextPlayInstantly"); } }
        public static string TextPurchaseFailedTryAgain { get { return Get ("TextPurchaseFailedTryAgain"); } }
        public static string TextPurchaseSuccess { get { return Get ("TextPurchaseSuccess"); } }
        public static string TextPurchasing { get { return Get ("TextPurchasing"); } }
        public static string TextRestoreFailed { get { return Get ("TextRestoreFailed"); } }
        public static string TextRestoreOK { get { return Get ("TextRestoreOK"); } }
        public static string TextRestoring { get { return Get ("TextRestoring"); } }
        public static string TextShareTemplate { get { return Get ("TextShareTemplate"); } }
        public static string TextSubmissionFailedTryAgain { get { return Get ("TextSubmissionFailedTryAgain"); } }
        public static string TextSubmitting { get { return Get ("TextSubmitting"); } }
        public static string TextSuccess { get { return Get ("TextSuccess"); } }
        public static string TextUnlockv { get { return Get ("TextUnlockv"); } }
        /// <summary>
        /// Each property follows the same pattern, so a new term needs one more line of this shape.
        /// </summary>
        public static string TextWantUnlockNowv { get { return Get ("TextWantUnlockNowv"); } }
    }
}
