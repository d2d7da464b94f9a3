namespace Firebird.DDEX.Provider.Installer {
    // The wizard's steps, in order: Back and Continue step by the int value.
    public enum ExecutionStep {
        /// <summary>
        /// Keep the values consecutive from zero, because stepping follows the int order.
        /// </summary>
        Introduction = 0,
        EULA = 1,
        Selection = 2,
        Verification = 3,
        Installation = 4,
        Confirmation = 5,
    }
}
