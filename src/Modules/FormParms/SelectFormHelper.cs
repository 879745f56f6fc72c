/*
 * Declares SelectFormHelper, a class with no members, in the FormParms namespace.
 */
using System.Windows;
using Garbenix.BaseClasses;
using Garbenix;
using Garbenix.Modules;


namespace Garbenix.Modules.FormParms
{
    class SelectFormHelper
    {
    }
}
