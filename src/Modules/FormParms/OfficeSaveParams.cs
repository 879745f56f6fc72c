/*
 * Extends SaveParams with a CompName string alongside its multi-insert flag.
 */
using System.Windows;

namespace Garbenix.Modules.FormParms
{
    class OfficeSaveParams : SaveParams
    {
        public string CompName
        {
            get;
            set;
        }
    }
}
