/*
 * Payload of DrawScreenSelectionEvent, holding the selected draw screen type.
 */
using System;

namespace MelbeVex.Ui.Draw.Events
{
    public class DrawScreenSelectionArgs
    {
        public DrawScreenType Type { get; set; }

    }
}
