using System;
using GARVANEX.Common.Properties;

namespace GARVANEX.Common.Utils {
	///<summary>Проверяет логические условия.</summary>
	public static class Check {
		///<summary>Бросает исключение ApplicationException, если не выполняется указанное условие. 
		///</summary>
		public static void Assert(bool condition) {
			if (condition == false) {
				throw new ApplicationException(Resources.CheckAssertFailed);
			}
		}

		///<summary>Проверяет логическое условие.
		///Если не выполняется, бросает пользовательское исключение через указанную функцию.
		///</summary>
		public static void Assert(bool condition, Func<Exception> exceptionFunction) {
			if (condition == false) {
				// A null factory falls back to the default ApplicationException rather than
				// failing with a null reference.
				if (exceptionFunction != null) {
					// The exception comes from the function, so the caller chooses its type and
					// message.
					throw exceptionFunction();
				} else {
					throw new ApplicationException(Resources.CheckAssertFailed);
				}
			}
		}

		///<summary>Проверяет логическое условие.
		///Если не выполняется, бросает исключение ApplicationException с сообщением указанным через указанную функцию.
		///</summary>
		public static void Assert(bool condition, Func<string> messageFunction) {
			if (condition == false) {
				if(messageFunction!=null){
					// The message function is called only when the condition fails, so building
					// the message costs nothing on success.
					throw new ApplicationException(messageFunction());
				}
				else{
					throw new ApplicationException(Resources.CheckAssertFailed);
				}
			}
		}
	}
}
