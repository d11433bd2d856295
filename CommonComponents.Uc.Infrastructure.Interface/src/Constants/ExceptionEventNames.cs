/*
 * Holds string constants that name exception events. Every value is the text in fixedPart followed
 * by the constant's own name, so each constant is a distinct key. The members fall into groups:
 * scenario and subsystem steps, favorites handling, and the stages of the window and of the window
 * lifecycle service. Because they are const, their values are copied into every assembly that
 * reads them when it compiles, so a changed value reaches callers only after they are rebuilt.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    public class ExceptionEventNames
    {
        /// <summary>
        /// Common prefix of every event name below; a new constant should keep the pattern of this
        /// prefix plus the member name.
        /// </summary>
        const string fixedPart = "ExceptionEventName: UnifiedClient.";

        public const string PrepareApplicationWindowTitle = "ExceptionEventName: UnifiedClient.PrepareApplicationWindowTitle";
        public const string SelectScenario = "ExceptionEventName: UnifiedClient.SelectScenario";
        public const string LoadNavigationTree = "ExceptionEventName: UnifiedClient.LoadNavigationTree";
        public const string ConnectToSubsystem = "ExceptionEventName: UnifiedClient.ConnectToSubsystem";
        public const string TryLaunchScenario = "ExceptionEventName: UnifiedClient.TryLaunchScenario";

        /// <summary>
        /// Adding and removing a favorite each get their own name, so handlers can tell the two
        /// operations apart.
        /// </summary>
        public const string TryAddNavigationNodeToFavorite = "ExceptionEventName: UnifiedClient.TryAddNavigationNodeToFavorite";
        public const string TryRemoveNavigationNodeFromFavorite = "ExceptionEventName: UnifiedClient.TryRemoveNavigationNodeFromFavorite";

        public const string NavigationNodeDrawing = "ExceptionEventName: UnifiedClient.NavigationNodeDrawing";
        public const string WindowOnLoad = "ExceptionEventName: UnifiedClient.WindowOnLoad";
        public const string WindowOnActivate = "ExceptionEventName: UnifiedClient.WindowOnActivate";
        public const string WindowOnDeactivate = "ExceptionEventName: UnifiedClient.WindowOnDeactivate";
        public const string WindowOnBeforeClosing = "ExceptionEventName: UnifiedClient.WindowOnBeforeClosing";
        public const string WindowOnChildClosed = "ExceptionEventName: UnifiedClient.WindowOnChildClosed";
        public const string WindowOnClosing = "ExceptionEventName: UnifiedClient.WindowOnClosing";
        public const string WindowOnClosed = "ExceptionEventName: UnifiedClient.WindowOnClosed";
        public const string WindowOnUnload = "ExceptionEventName: UnifiedClient.WindowOnUnload";
        /// <summary>
        /// The lifecycle service stages come in loading/loaded and unloading/unloaded pairs, one
        /// name for each stage.
        /// </summary>
        public const string WindowLifecycleServiceOnLoading = "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnLoading";
        public const string WindowLifecycleServiceOnLoaded = "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnLoaded";
        public const string WindowLifecycleServiceOnUnloading = "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnUnloading";
        public const string WindowLifecycleServiceOnUnloaded = "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnUnloaded";
        public const string WindowShow = "ExceptionEventName: UnifiedClient.WindowShow";
    }

}
