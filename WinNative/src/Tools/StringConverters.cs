namespace Tools
{
    /// <summary>
    /// Converts between Java strings and .NET strings through the JNIEnv's function table, whose
    /// address is the first 8 bytes of the JNIEnv.
    /// </summary>
    internal static unsafe class StringConverters
    {
        // Slots of the JNI function table, as the JNI specification numbers them.
        private const int NewStringSlot = 163;
        private const int GetStringLengthSlot = 164;
        private const int GetStringCharsSlot = 165;
        private const int ReleaseStringCharsSlot = 166;

        private static void* Function(JNIEnv_* env, int slot)
        {
            return (*(void***)env)[slot];
        }

        public static string GetStringFromJava(JNIEnv_* env, _jstring* value)
        {
            var getStringLength = (delegate* unmanaged[Stdcall]<JNIEnv_*, _jstring*, int>)Function(env, GetStringLengthSlot);
            var getStringChars = (delegate* unmanaged[Stdcall]<JNIEnv_*, _jstring*, byte*, char*>)Function(env, GetStringCharsSlot);
            var releaseStringChars = (delegate* unmanaged[Stdcall]<JNIEnv_*, _jstring*, char*, void>)Function(env, ReleaseStringCharsSlot);
            char* chars = getStringChars(env, value, null);
            string text = new string(chars, 0, getStringLength(env, value));
            releaseStringChars(env, value, chars);
            return text;
        }

        public static _jstring* CopyDotNetString(JNIEnv_* env, string value)
        {
            var newString = (delegate* unmanaged[Stdcall]<JNIEnv_*, char*, int, _jstring*>)Function(env, NewStringSlot);
            fixed (char* chars = value)
            {
                return newString(env, chars, value.Length);
            }
        }
    }
}
