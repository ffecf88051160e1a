/*
 * Three fixed hero genotypes with ids 1 to 3; the private constructor stops any others being made.
 * getGenotype maps an id back to its instance and throws for any other id.
 */
using System;

[Serializable]
public class GenoType {
	public static readonly GenoType ARMSTRONG = new GenoType(1);

	public static readonly GenoType BALDRICK = new GenoType(2);

	public static readonly GenoType CARL = new GenoType(3);

	private int id;

	private GenoType(int id) {
		this.id = id;
	}

	public int getId() {
		return id;
	}

	public static GenoType getGenotype(int id) {
		if(id == GenoType.ARMSTRONG.getId()) {
			return GenoType.ARMSTRONG;
		} else if(id == GenoType.BALDRICK.getId()) {
			return GenoType.BALDRICK;
		} else if(id == GenoType.CARL.getId()) {
			return GenoType.CARL;
		}
		throw new Exception("Takovyho heroje nemam vole");
	}

}
