/// <summary>
/// A kind of ruby use, with one value: skiptime_visitor.
/// </summary>
public enum UseRubyType
{
	skiptime_visitor
}
