/*
 * Internal enums for screen orientation and log level, numbered from zero.
 */
using UnityEngine;
using LitJson;

enum UCOrientation {
UC_PORTRAIT 	= 0,//竖屏
UC_LANDSCAPE 	= 1,//横屏
}

enum UCLogLevel {
UCLOG_LEVEL_ERR,
UCLOG_LEVEL_WARNING,
UCLOG_LEVEL_DEBUG,
}
