/*
 * Lists the three multiplicities: One, ZeroOrOne and Many.
 */
namespace BimlFlex.Data.Model
{
    public enum Multiplicity
    {
        One,
        ZeroOrOne,
        Many
    }
}
