/*
 * Wraps a Lua userdata held by reference, passing field reads, field writes and calls to the
 * owning interpreter along with that reference.
 */
using System;

namespace LuaInterface
{
    public class LuaUserData : LuaBase
    {
        public LuaUserData(int reference, LuaState interpreter)
        {
            _Reference = reference;
            _Interpreter = interpreter;
        }

        /// <summary>
        /// Both indexers forward to getObject and setObject; this one takes a string key and the
        /// next takes any object key.
        /// </summary>
        public object this[string field]
        {
            get
            {
                return _Interpreter.getObject(_Reference, field);
            }
            set
            {
                _Interpreter.setObject(_Reference, field, value);
            }
        }
        public object this[object field]
        {
            get
            {
                return _Interpreter.getObject(_Reference, field);
            }
            set
            {
                _Interpreter.setObject(_Reference, field, value);
            }
        }

        /// <summary>
        /// Passes this wrapper itself, not the bare reference, to callFunction together with the
        /// arguments.
        /// </summary>
        public object[] Call(params object[] args)
        {
            return _Interpreter.callFunction(this, args);
        }

        /// <summary>
        /// Puts the referenced value on the given Lua stack through lua_getref.
        /// </summary>
        internal void push(IntPtr luaState)
        {
            LuaDLL.lua_getref(luaState, _Reference);
        }

        /// <summary>
        /// Returns the fixed text "userdata" rather than any contents.
        /// </summary>
        public override string ToString()
        {
            return "userdata";
        }
    }
}
