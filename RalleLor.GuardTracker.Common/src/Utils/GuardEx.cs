/*
 * Development-time guard checks and exception factories. The Variable* methods, ListEmpty and
 * ArrayNotNullOrEmpty throw an InternalException whose message names the checked variable when
 * their condition fails, and return normally otherwise. The Get* methods only build and return an
 * exception, so the caller writes the throw itself, for example in a switch default branch. The
 * class keeps no state, so calls can come in any order.
 */
using System;
using System.Collections;

namespace RalleLor.GuardTracker.Common.Utils {
    /// <summary>
    /// Гарды (проверки при разработке)
    /// </summary>
    public static class GuardEx {
        /// <summary>
        /// Проверка, что значение истино
        /// </summary>
        /// <param name="variable">Значение</param>
        /// <param name="name">Имя переменной</param>
        public static void VariableIsTrue(bool variable, string name) {
            if (!variable)
                throw new InternalException("The variable '" + name + "' is false!");
        }

        /// <summary>
        /// Проверка, что значение ложь
        /// </summary>
        /// <param name="variable">Значение</param>
        /// <param name="name">Имя переменной</param>
        public static void VariableIsFalse(bool variable, string name) {
            if (variable)
                throw new InternalException("The variable '" + name + "' is true!");
        }

        /// <summary>
        /// Проверка, что ссылка не NULL
        /// </summary>
        /// <param name="variable">Значение</param>
        /// <param name="name">Имя переменной</param>
        public static void VariableIsNotNull(object variable, string name) {
            if (variable == null)
                throw new InternalException("The variable '" + name + "' is null!");
        }

        /// <summary>
        /// Extension form of VariableIsNotNull. T is unconstrained, so a non-nullable value type is
        /// boxed to a non-null object and never throws here.
        /// </summary>
        public static void GuardNotNull<T>(this T variable, string name) {
            VariableIsNotNull(variable, name);
        }

        /// <summary>
        /// Проверка, что ссылка NULL
        /// </summary>
        /// <param name="variable">Значение</param>
        /// <param name="name">Имя переменной</param>
        public static void VariableIsNull(object variable, string name) {
            if (variable != null)
                throw new InternalException("The variable '" + name + "' is not null!");
        }


        /// <summary>
        /// Returns a DefaultSwitchException rather than an InternalException. The message holds the
        /// enum's type name and the value, so an undefined numeric value such as 7 shows as 7.
        /// </summary>
        public static Exception GetDefaultSwitchEnum<T>(T value) {
            return new DefaultSwitchException(string.Format("Unexpected enum '{0}' value '{1}'!", typeof(T), value));
        }

        public static Exception GetUnexpectedType(Type type) {
            return new InternalException(string.Format("Unexpected type '{0}'!", type));
        }

        public static Exception GetUnexpectedValue(object value, string name) {
            // Null-safe: a null value prints "null" for both the value and its type.
            return new InternalException("The variable '" + name + "' has unexpected value '" + (value?.ToString() ?? "null") + "' of type '"
                                         + (value?.GetType().ToString() ?? "null") + "'!");
        }

        public static void ListEmpty<T>(T list, string name) where T : IList {
            // Passes only when Count is zero; any element throws.
            if (list.Count > 0)
                throw new InternalException($"The list '{name}' of type '{typeof(T)}' is not empty!");
        }

        public static void ArrayNotNullOrEmpty<T>(T[] array, string name) {
            // The null check runs first so that reading Length below never dereferences a null
            // array.
            GuardEx.VariableIsNotNull(array, name);
            if (array.Length == 0)
                throw new InternalException($"The array '{name}' of type '{typeof(T)}' is empty!");
        }
    }
}
