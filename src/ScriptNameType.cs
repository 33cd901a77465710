// What a label callback returns: plain text, a string-table name, an image name or a texture name.
// The code shows no numbers; these are plain values.
public enum ScriptNameType { None, StringName, ImageName, TextureName }
