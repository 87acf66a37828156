/*
 * Serializable tournament data: a group of four teams, a match between two teams, and a team whose
 * standings come from CalculatePoint.
 */
using UnityEngine;
using System;

namespace Types {
    [System.Serializable]
    public class Group {
        public Team team1;
        public Team team2;
        public Team team3;
        public Team team4;
    }

    [System.Serializable]
    public class Match {
        public Team team1;
        public Team team2;
        public int group = -1;
        /// <summary>
        /// Goals start at -1, and the constructor does not set them.
        /// </summary>
        public int team1_goal = -1;
        public int team2_goal = -1;

        public Match(int group, Team team1, Team team2) {
            this.group = group;
            this.team1 = team1;
            this.team2 = team2;
        }
    }

    [System.Serializable]
    public class Team {
        public string name = string.Empty;
        public string flag;
        public int group = -1;
        public int point;

        public int win;
        public int draw;
        public int lose;
        public int adv;
        public int idx;
        public int gf;
        public int ga;
        public int value;

        /// <summary>
        /// Worked example: 2 wins, 1 draw, 5 goals for and 2 against give point 7, adv 3 and value
        /// 703; points outrank goal difference only while the goal differences differ by less than
        /// 100.
        /// </summary>
        public void CalculatePoint() {
            point = win * 3 + draw;
            adv = gf - ga;
            value = point * 100 + adv;
        }
    }
}
