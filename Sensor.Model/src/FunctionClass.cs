namespace Sensor.Model
{
    /// <summary>
    /// Categorizes the functions into classes.
    /// </summary>
    /// <remarks>There is only one class (tracking) available in this version.</remarks>
    public enum FunctionClass
    {
        /// <summary>
        /// Function is a tracking reference function.
        /// </summary>
        tracking = 0,
        /// <summary>
        /// Cameras validate the presence, position, orientation, and identity
        /// of a target object.
        /// </summary>
        objectVerification,
        /// <summary>
        /// Cameras validate whether a product’s surfaces meet cosmetic standards, 
        /// including aesthetic defects, scratches, dents, and contamination.
        /// </summary>
        surfaceInspection,
        /// <summary>
        /// Cameras validate the presence or absence of product features or components.
        /// </summary>
        completenessInspection,
        /// <summary>
        /// Cameras measure the three-dimensional position and orientation of any product, 
        /// feature, or tool so that precise robotic manipulation can be automated. 
        /// </summary>
        measurement,
        /// <summary>
        /// Cameras provide position feedback to robots and other computerized machinery.
        /// Cameras are used where precision is needed, in an otherwise imprecisely
        /// positioned environment.
        /// </summary>
        calibration,
        /// <summary>
        /// Third-party, custom, or mixed-class functions that don’t match any of
        /// the other categories.
        /// </summary>
        custom,

        // The names under which the forms list the classes.
        ObjectVerification = objectVerification,
        SurfaceInspection = surfaceInspection,
        CompletenessInspection = completenessInspection,
        Measurement = measurement,
        Custom = custom
    }
}
