/*
 * Defines an abstract base that turns a stored name string into a converted form through a
 * subclass's Convert, plus a factory that picks the subclass from the characters in its input.
 */
namespace Daldezo.ResumeParse.Service.Common.PersonalNameConverters {
    using System;
    
    
    internal abstract class PersonalNameConverter {
        
        private string _originalName;
        
        public string OriginalName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._originalName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set {
                this._originalName = value;
            }
        }
        
        public string Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Convert runs again on every read of Name; no result is cached.
                return this.Convert();
            }
        }
        
        protected abstract string Convert();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PersonalNameConverter Create(object name) {
            // A non-string argument throws InvalidCastException, and null throws
            // NullReferenceException at Contains.
            if (((string)(name)).Contains("若")) {
                return new RuolinPersonalNameConverter(((string)(name)));
            }
            // Any name without that character gets null, so callers must check before using Name.
            return null;
        }
    }
}
