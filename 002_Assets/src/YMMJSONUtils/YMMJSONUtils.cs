using System;

namespace YMMJSONUtils
{
	/// JSONオブジェクトが参照を受け入れる浮動小数点数の大きさ
	public enum FloatSize {
		/// 倍精度浮動小数点数
		Double,
		/// 単精度浮動小数点数
		Single
	}
	/// 各JSONオブジェクトが属性をあらわす列挙子
	public enum JObjectKind {
		/// @brief 他の通常のJSONオブジェクトを含む可能性があるオブジェクト<br />
		/// JSON構造構造としては{}に対応
		Object  = 0,
		/// @brief 他のJSON配列を含むことができる配列<br />
		/// JSON構造構造としては[]に対応
		Array   = 1,
		/// @brief 文字列オブジェクト<br />
		/// JSON構造構造としては""(ダブルクオート)に対応
		String  = 2,
		/// @brief 数値オブジェクト<br />
		/// JSON構造構造としては数値そのものに対応
		Number  = 3,
		/// @brief 真偽値オブジェクト<br />
		/// JSON構造構造としてはtrue/falseに対応
		Boolean = 4,
		/// @brief Null<br />
		/// JSON構造構造としてはnullに対応
		Null    = 5,
	}
}
