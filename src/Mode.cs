/// <summary>
/// The first three follow the sheet's presence columns, so Document.IsPresentInMode indexes them.
/// Menu has no slot there.
/// </summary>
public enum Mode
{
    TrueFalse, FirstEvidence, MultipleEvidences, Menu
}
