/*
 * Validates the image references of an interaction's layout controls before they are accepted.
 * Each method scans the given control list for one control type, counts the controls of that type
 * whose image path is empty, and, if any are found, adds one error to the supplied report and
 * returns false. Controls of other types are ignored, so an empty list or one without the checked
 * type returns true. The two checks are independent and can be run on the same list, each
 * reporting its own error.
 */
using System.Collections.Generic;
using Dratavex.Error;

namespace Dratavex.IO
{
    public static class InteractionValidator
    {
        public static bool ValidateImageControls(string sceneName, string interactionType, string interactionName, List<LayoutControlFileData> controls, IReport report)
        {
            bool retval = true;

            // Only whether the count is non-zero matters: three blank images still produce a
            // single error.
            uint blankImageCount = 0;

            // Find any blank images
            foreach (LayoutControlFileData control in controls)
            {
                if (control is LayoutImageFileData)
                {
                    LayoutImageFileData imageData = (LayoutImageFileData)control;
                    if (imageData.ImagePathName.Length == 0)
                    {
                        ++blankImageCount;
                    }
                }
            }

            // Report errors
            if (blankImageCount > 0)
            {
                string reportTitle = string.Format("Scene \"{0}\" contains interaction with blank images", sceneName);
                string reportMessage = string.Format("{0} \"{1}\" is invalid as there is at least one image control with no image set.  Set a valid image reference to fix this error.", interactionType, interactionName);

                // The scene name goes in the title and the interaction type and name in the
                // message, so each failing interaction gets its own entry.
                report.AddError(reportTitle, reportMessage);

                retval = false;
            }

            return retval;
        }

        public static bool ValidateLabelItemControls(string sceneName, string interactionType, string interactionName, List<LayoutControlFileData> controls, IReport report)
        {
            bool retval = true;

            uint blankImageCount = 0;

            // Find any blank images
            foreach (LayoutControlFileData control in controls)
            {
                // Label items carry their own image path, so they need this separate check
                // alongside the one for plain image controls.
                if (control is LayoutLabelItemFileData)
                {
                    LayoutLabelItemFileData imageData = (LayoutLabelItemFileData)control;
                    if (imageData.ImagePathName.Length == 0)
                    {
                        ++blankImageCount;
                    }
                }
            }

            // Report errors
            if (blankImageCount > 0)
            {
                string reportTitle = string.Format("Scene \"{0}\" contains interaction with blank images", sceneName);
                string reportMessage = string.Format("{0} \"{1}\" is invalid as there is at least one label item control with no image set.  Set a valid image reference to fix this error.", interactionType, interactionName);

                report.AddError(reportTitle, reportMessage);

                retval = false;
            }

            return retval;
        }
    }
}
