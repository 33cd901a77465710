// The text boards CSTextBoardManager keeps, one each; SpriteDesc's name also names its object.
public enum TextBoardType { NONE, NormalDesc, NoticeDesc, SpriteDesc, CountDesc }
