/*
 * Enumerations for the evaluation dialog's mode and the kinds of input file.
 */
using System.Windows.Forms;
using VisualXsd;

namespace VisualXsd
{
    public enum DlgEvaluationModus { Default, Firsttime, Standard, ExpieredEvaluation}

    enum WinXsdFileType { assembly, xmlSchema, xmlFile, xdrSchema, none }
}
