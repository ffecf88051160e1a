/// <summary>
/// Thin wrapper around a PersistedProInt looked up by key with a default; each lookup builds a new
/// wrapper, and every getter and setter forwards to the underlying value as an integer or a bool.
/// </summary>
public class PersistedValue {

	private PersistedProInt value;

	private PersistedValue(PersistedProInt value){
		this.value = value;
	}

	public static PersistedValue getPersistedValue(string key, int defaultValue, bool isInt){
		return new PersistedValue(PersistedProInt.getPersistedInt(key, defaultValue));
	}

	public int getValue(){
		return value.getValue();
	}

	public void setValue(int newValue){
		value.setValue(newValue);
	}

	public bool getBool(){
		return value.getBool();
	}

	public void setBool(bool newValue){
		value.setBool(newValue);
	}
}
