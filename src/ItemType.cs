/// <summary>
/// Fixed set of four item slots, each with a one-character code; ToString returns that code, e.g.
/// "H" for HEAD.
/// </summary>
public class ItemType {
	public static readonly ItemType HEAD = new ItemType('H');

	public static readonly ItemType BODY = new ItemType('B');

	public static readonly ItemType WEAPON = new ItemType('W');

	public static readonly ItemType LEGS = new ItemType('L');

	private char code;

	private ItemType(char code) {
		this.code = code;
	}

	public char getCode() {
		return code;
	}

	public override string ToString() {
		return "" + getCode();
	}
}
