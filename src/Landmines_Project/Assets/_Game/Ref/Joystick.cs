//场景里的移动摇杆，即游戏的摇杆 NORRIVIK_JoyStick
public class Joystick : NORRIVIK_JoyStick
{
}
