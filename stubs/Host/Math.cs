// Stands in for the host program's math API.
namespace SMath.Math;

public enum TermType { Operand, Operator }

public enum Errors { MissingQuantity }

public class Term
{
    public string Text { get; }
    public TermType Type { get; }

    public Term(string text, TermType type, int argsCount)
    {
        Text = text;
        Type = type;
    }
}

public class EvaluationException : Exception
{
    public EvaluationException(Errors error)
        : base(error.ToString()) { }
}

public class Store
{
    // "name = value" for the host to list.
    public readonly List<string> Definitions = new();

    public void AddDefinition(string name, Term[] result, Term[] arguments)
    {
        Definitions.Add(name + " = " + string.Concat(result.Select(delegate(Term term) { return term.Text; })));
    }
}
