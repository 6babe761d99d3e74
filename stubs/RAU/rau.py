#!/usr/bin/env python3
"""Stand-in for the RAU, the lighting system's remote access unit on a serial port, with its modem.

Opens a pseudo-terminal, prints its path (and links LINK to it), then answers what the configurator sends,
each line ended by a carriage return:
  Enter                    the banner, then asks for the site password
  the site password        the main menu (another text: INVALID PASSWORD and the question again)
  1 in the main menu       the Host RAU menu;  10 in it: command mode, RAU>
  *GRPS@bb.o*LVON*RUNC     box bb, output o to 100 (LVOF: to 0; FADE=nnn is taken and ignored); RAU>
  *GRPS@bb.o*LVRQ*RUNC     the level kept for that output as  L100&  then RAU>
  *CAPB*RUNC               a press of the button STATION:SWITCH (--button) as  $SSS SS  each 3 s, until *CAPE*RUNC
  *MENU                    back to the main menu
  *DNLD@sss*RUNC           the lines that follow, up to *DNLE*RUNC, are station sss's part of the system file;
                           kept (in --received DIR as DIR/sss.txt), then DNLD OK and RAU>
  AT...                    OK, as a modem; ATD... CONNECT 9600
Each line received is printed after "< ".
Usage: rau.py [--password PASSWORD] [--button STATION:SWITCH] [--received DIR] [LINK]
"""
import argparse, os, select, sys, time, tty

BANNER = ("Sample Dimming Works, Controls division.\r\rPROTOCOL SERIES DIMMING SYSTEMS.\rBY X. Y. Z.\r"
          "\rREMOTE ACCESS UNIT READY.\r\rTYPE Password & HIT [ENTER]: \r")
MAIN_MENU = ("********* MAIN MENU **********\r[1]    Host RAU Menu.\r[2]    Station Module Menu.\r"
             "[3]    Dimmer Module Menu.\r[4]    Patch Panel Menu.\r[5]    File Transfer Utility.\r"
             "[6]    General Diagnostics Menu.\r[10]   LOG OFF.\r\rTYPE CHOICE & HIT [ENTER]: \r")
HOST_MENU = ("********* HOST RAU MENU **********\r[1]    Modify Site Password.\r"
             "[2]    View Current System Configuration.\r[3]    Modify Current System Configuration.\r"
             "[4]    Auto-Detect Current Active Configuration.\r"
             "[5]    Copy Auto-Detect Results to Current Configuration.\r[6]    Save to RAU Memory.\r"
             "[7]    Send Configuration to Individual Nodes.\r[8]    About RAU.\r"
             "[9]    Default to Factory Settings.\r[10]   GO TO COMMAND MODE.\r[11]   Exit To Main Menu.\r"
             "\rTYPE CHOICE & HIT [ENTER]: \r")
PROMPT = "RAU>\r"


class Rau:
    def __init__(self, password, button, received):
        self.password, self.button, self.received = password, button, received
        self.station, self.part = None, []   # the station being downloaded and its lines
        self.state = "password"
        self.levels = {}          # "box.output" -> level
        self.next_press = None    # time of the next button press while capturing

    def answer(self, line):
        if line.upper().startswith("AT"):
            return "\r\nCONNECT 9600\r\n" if line.upper().startswith("ATD") else "\r\nOK\r\n"
        if line == "":
            self.state = "password"
            return BANNER
        if self.state == "password":
            if line != self.password:
                return "INVALID PASSWORD\r\rTYPE Password & HIT [ENTER]: \r"
            self.state = "main"
            return MAIN_MENU
        if self.state == "main":
            if line == "1":
                self.state = "host"
                return HOST_MENU
            return MAIN_MENU
        if self.state == "host":
            if line == "10":
                self.state = "command"
                return PROMPT
            if line == "11":
                self.state = "main"
                return MAIN_MENU
            return HOST_MENU
        return self.command(line)

    def command(self, line):
        group, reply = None, ""
        if line.startswith("*DNLD@"):
            self.station, self.part = line[6:].split("*")[0], []
            return ""
        if line.startswith("*DNLE"):
            if self.station is None:
                return "DNLD ERROR\r" + PROMPT
            if self.received:
                with open(os.path.join(self.received, self.station + ".txt"), "w") as f:
                    f.write("\n".join(self.part) + "\n")
            self.station = None
            return "DNLD OK\r" + PROMPT
        if self.station is not None:
            self.part.append(line)
            return ""
        for word in line.split("*")[1:]:
            if word.startswith("GRPS@"):
                group = word[5:]
            elif word == "LVON":
                self.levels[group] = 100
            elif word == "LVOF":
                self.levels[group] = 0
            elif word == "LVRQ":
                reply = "L%03d&\r" % self.levels.get(group, 0)
            elif word == "CAPB":
                self.next_press = time.time() + 1
                return ""
            elif word == "CAPE":
                self.next_press = None
            elif word == "MENU":
                self.state = "main"
                return MAIN_MENU
        return reply + PROMPT

    def press(self):
        """The button press due while capturing, or None"""
        if self.next_press is None or time.time() < self.next_press:
            return None
        self.next_press = time.time() + 3
        return "$%03d %02d\r" % self.button


def main():
    parser = argparse.ArgumentParser(description="RAU stand-in on a pseudo-terminal")
    parser.add_argument("--password", default="PASSWORD")
    parser.add_argument("--button", default="1:1", help="STATION:SWITCH pressed while capturing")
    parser.add_argument("--received", help="a folder where each station's downloaded part is kept")
    parser.add_argument("link", nargs="?", help="a symbolic link to make to the pseudo-terminal")
    args = parser.parse_args()
    master, slave = os.openpty()
    tty.setraw(slave)   # the slave stays open here, so the configurator may open and close it
    path = os.ttyname(slave)
    if args.link:
        if os.path.lexists(args.link):
            os.remove(args.link)
        os.symlink(path, args.link)
    print(path, flush=True)
    rau = Rau(args.password, tuple(int(n) for n in args.button.split(":")), args.received)
    received = b""
    while True:
        if select.select([master], [], [], 0.1)[0]:
            received += os.read(master, 1024)
        while b"\r" in received:
            line, received = received.split(b"\r", 1)
            line = line.decode("ascii", "replace").strip("\n")
            print("< " + line, flush=True)
            os.write(master, rau.answer(line).encode("ascii"))
        press = rau.press()
        if press:
            os.write(master, press.encode("ascii"))


if __name__ == "__main__":
    main()
