/*
 * Picks combat targets from the stage's role dictionary m_roleList and applies a landed or dodged
 * attack to a target. Most queries share one filter: the role entry is non-null, its roleFront
 * matches the requested side (ROLE_FRONT_NONE accepts any side), it is not the attacker, and
 * CanBeEnemy() passes. Distance is usually the gap between body edges: centre distance minus the
 * attacker's and target's GetBodyRadius(), or only the target's when there is no attacker.
 * Single-target queries return either the first match in dictionary enumeration order or the
 * nearest by that gap, several preferring non-attendant roles before attendants, and list queries
 * return a new list in enumeration order. SetRoleUnderAttack then rolls hit or dodge and runs
 * status, knockback, damage, lifesteal, rebound, hit effects and damage submission in a fixed
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
public partial class CFightStage : CStage {
  /// <summary>
  /// Chooses a target for automatic fighting with no range limit: the lowest step wins, and only
  /// equal steps fall back to the smallest edge gap. For example, a role with step 1 at gap 50
  /// beats a role with step 2 at gap 1. Returns null when no role passes the filter.
  /// </summary>
  public CFightRole GetRoleInAutoFight(long attackRoleID, Vector3 attackRolePos, int roleFront) {
    CFightRole findRole = null;
    CFightRole attackRole = GetRole(attackRoleID);
    // These 100000 starting values mean a role is picked only if its step is below 100000, or
    // equal to it with a gap below 100000.
    float findPosRoleDis = 100000f;
    int findPosRoleStep = 100000;
    // Dictionary enumeration order decides which role is met first, and so which one keeps the
    // pick on a full tie.
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
            // The gap between bodies is the centre distance minus both radii, or minus only the
            // target's radius when the attacker id is not found.
            float roleDis = 0f;
            if (attackRole != null)
              roleDis = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
            else
              roleDis = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
            // A lower step replaces the current pick no matter how far away it is. The stored
            // distance here is the same edge gap used by the tie-break below.
            if (item.Value.step < findPosRoleStep) {
              findPosRoleDis = roleDis;
              findPosRoleStep = item.Value.step;
              findRole = item.Value;
            } else if (item.Value.step == findPosRoleStep) {
              // Steps are equal, so the tie is broken by the gap between bodies.
              // Strictly greater, so on equal distance the role met first in enumeration keeps the
              // pick.
              if (findPosRoleDis > roleDis) {
                findPosRoleDis = roleDis;
                findPosRoleStep = item.Value.step;
                findRole = item.Value;
              }
            }
          }
        }
      }
    }
    return findRole;
  }
  /// <summary>
  /// Returns the first role in enumeration order whose edge gap is within attackRange, not the
  /// nearest one. For example, with range 2 and both radii 0.5, centres 3 apart give a gap of 2,
  /// which counts. Returns null when none qualifies.
  /// </summary>
  public CFightRole GetRoleInAttackRange(long attackRoleID, Vector3 attackRolePos, float attackRange, int roleFront) {
    CFightRole attackRole = GetRole(attackRoleID);
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
            float distance = 0f;
            if (attackRole != null)
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
            else
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
            // Overlapping bodies give a negative gap, so they count for any range of zero or more.
            if (attackRange >= distance)
              return item.Value;
          }
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Like GetRoleInAttackRange, but it skips attendants and only accepts roles whose life fraction
  /// is below lifeScale. It returns the first such role in range. A lifeScale of zero or less fails
  /// the check for every role, so the result is null.
  /// </summary>
  public CFightRole GetLifeScaleRoleInAttackRange(long attackRoleID, Vector3 attackRolePos, float attackRange, int roleFront, float lifeScale) {
    CFightRole attackRole = GetRole(attackRoleID);
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.isAttendant == false && item.Value.roleID != attackRoleID && item.Value.CanBeEnemy() && lifeScale > 0) {
            // The float cast keeps the fraction. For example, life 30 with maxLife 100 gives 0.3,
            // which passes a lifeScale of 0.5.
            float roleScale = (float)item.Value.life * 1.0f / item.Value.maxLife;
            if (roleScale < lifeScale) {
              float distance = 0f;
              if (attackRole != null)
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
              else
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
              if (attackRange >= distance)
                return item.Value;
            }
          }
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Collects every filtered role whose edge gap is within attackRange, using the same gap rule as
  /// GetRoleInAttackRange. Returns an empty list when none qualifies.
  /// </summary>
  public List<CFightRole> GetRolesInAttackRange(long attackRoleID, Vector3 attackRolePos, float attackRange, int roleFront) {
    List<CFightRole> targetRoleList = new List<CFightRole>();
    CFightRole attackRole = GetRole(attackRoleID);
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
            float distance = 0f;
            if (attackRole != null)
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
            else
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
            if (attackRange >= distance)
              targetRoleList.Add(item.Value);
          }
        }
      }
    }
    return targetRoleList;
  }
  /// <summary>
  /// Finds the nearest filtered role within range of a bare position. No attacker is involved: only
  /// the target's radius is subtracted and no attacker id is excluded. Instead, any role whose id
  /// appears in exceptList is skipped, so exceptList must not be null.
  /// </summary>
  public CFightRole GetNearestRoleInRangeExcept(Vector3 pos , float range, int roleFront, List<long> exceptList) {
    CFightRole targetRole = null;
    // Because the comparison is strict, the first role met keeps the pick on equal distance. A gap
    // of 100000 or more is never picked, even when range allows it.
    float minDist = 100000f;
    bool isExcept = false;
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        isExcept = false;
        // Linear scan of the exclusion ids, run once per role. isExcept is reset before each role.
        for (int exceptIndex = 0; exceptIndex < exceptList.Count; exceptIndex++) {
          if (exceptList[exceptIndex] == item.Value.roleID) {
            isExcept = true;
            break;
          }
        }
        if (isExcept == false) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.CanBeEnemy()) {
              float distance = Vector3.Distance(pos, item.Value.transform.position) - item.Value.GetBodyRadius();
              if (range >= distance) {
                if (minDist > distance) {
                  minDist = distance;
                  targetRole = item.Value;
                }
              }
            }
          }
        }
      }
    }
    return targetRole;
  }
  /// <summary>
  /// Runs two passes. The first pass takes the nearest non-attendant in range. Only if it finds
  /// nothing and selectAttendant is true does a second pass take the nearest attendant. So a far
  /// non-attendant in range beats a near attendant.
  /// </summary>
  public CFightRole GetNearestRoleInAttackRange(long attackRoleID, Vector3 attackRolePos, float attackRange, int roleFront, bool selectAttendant = true) {
    CFightRole findRole = null;
    CFightRole attackRole = GetRole(attackRoleID);
    float roleDis = 100000f;
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.isAttendant == false && item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
            float distance = 0f;
            if (attackRole != null)
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
            else
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
            if (attackRange >= distance) {
              if (roleDis > distance) {
                roleDis = distance;
                findRole = item.Value;
              }
            }
          }
        }
      }
    }
    // roleDis is reset so the attendant pass starts fresh and is not compared with leftovers from
    // the first pass.
    if (selectAttendant == true && findRole == null) {
      roleDis = 100000f;
      foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
        if (item.Value != null) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.isAttendant == true && item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
              float distance = 0f;
              if (attackRole != null)
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
              else
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
              if (attackRange >= distance) {
                if (roleDis > distance) {
                  roleDis = distance;
                  findRole = item.Value;
                }
              }
            }
          }
        }
      }
    }         
    return findRole;
  }
  /// <summary>
  /// Same two-pass preference as GetNearestRoleInAttackRange, with an extra facing test in each
  /// pass. The pick is the nearest role that lies in front of attackForward and within a narrow
  /// band around its line.
  /// </summary>
  public CFightRole GetNearestRoleInAttackForward(long attackRoleID, Vector3 attackRolePos, Vector3 attackForward, float attackRange, int roleFront, bool selectAttendant = true) {
    CFightRole findRole = null;
    CFightRole attackRole = GetRole(attackRoleID);
    float roleDis = 100000f;
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.isAttendant == false && item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
            float distance = 0f;
            if (attackRole != null)
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
            else
              distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
            if (attackRange >= distance) {
              if (roleDis > distance) {
                // The front test takes the dot product of attackForward with the horizontal offset
                // to the target, whose y is replaced by attackForward.y. With a flat attackForward
                // this is positive only for targets in the forward half-plane. Roles closer than
                // the current pick but failing this test leave the pick unchanged.
                if (Vector3.Dot(attackForward, new Vector3(item.Value.transform.position.x - attackRolePos.x, attackForward.y, item.Value.transform.position.z - attackRolePos.z)) > 0) {
                  // The y of the cross product is attackForward.z·dx − attackForward.x·dz. With a
                  // flat unit attackForward, this is the target's sideways offset from the forward
                  // line, so the ±0.5 band is a lateral distance. For example, forward (0,0,1) and
                  // offset (0.4,0,3) give 0.4, which is accepted, while offset (1,0,3) gives 1,
                  // which is rejected.
                  float angle = Vector3.Cross(attackForward, (item.Value.transform.position - attackRolePos)).y;
                  if (angle >= -0.5f && angle <= 0.5f) {
                    roleDis = distance;
                    findRole = item.Value;
                  }
                }
              }
            }
          }
        }
      }
    }
    // The attendant fallback repeats the same range, nearest and facing tests.
    if (selectAttendant == true && findRole == null) {
      roleDis = 100000f;
      foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
        if (item.Value != null) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.isAttendant == true && item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
              float distance = 0f;
              if (attackRole != null)
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
              else
                distance = Vector3.Distance(attackRolePos, item.Value.transform.position) -  item.Value.GetBodyRadius();
              if (attackRange >= distance) {
                if (roleDis > distance) {
                  if (Vector3.Dot(attackForward, new Vector3(item.Value.transform.position.x - attackRolePos.x, attackForward.y, item.Value.transform.position.z - attackRolePos.z)) > 0) {
                    float angle = Vector3.Cross(attackForward, (item.Value.transform.position - attackRolePos)).y;
                    if (angle >= -0.5f && angle <= 0.5f) {
                      roleDis = distance;
                      findRole = item.Value;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }          
    return findRole;
  }
  /// <summary>
  /// Returns the roles whose centre lies in a rectangle ahead of the attacker. Body radii are
  /// ignored. The rectangle's orientation comes from the attacker's own transform rotation, not
  /// from any passed direction, so an unknown attackRoleID yields an empty list.
  /// </summary>
  public List<CFightRole> GetRolesInAttackLine(long attackRoleID, Vector3 attackRolePos, float length, float width, int roleFront) {
    List<CFightRole> targetRoleList = new List<CFightRole>();
    CFightRole attackRole = GetRole(attackRoleID);
    if (attackRole != null) {
      foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
        if (item.Value != null) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
              // The centre position alone is tested, so a large body whose edge reaches into the
              // rectangle is still left out when its centre is outside.
              if (CStageMath.IsPosInForwardRect(item.Value.transform.position, attackRolePos, attackRole.transform.rotation, width, length)) {
                targetRoleList.Add(item.Value);
              }
            }
          }
        }
      }
    }
    return targetRoleList;
  }
  /// <summary>
  /// Returns the roles within a horizontal sector around attackForward, centred at attackPos. The
  /// radius is checked against the edge gap with both radii, and the angle against halfAngle. An
  /// unknown attacker yields an empty list.
  /// </summary>
  public List<CFightRole> GetRolesInAttackSector(long attackRoleID, Vector3 attackPos, Vector3 attackForward, float angle, float radius, int roleFront) {
    List<CFightRole> targetRoleList = new List<CFightRole>();
    CFightRole attackRole = GetRole(attackRoleID);
    if (attackRole != null) {
      float distance = 0;
      // Half the sector angle in degrees. For example, angle 120 gives 60. This value is compared
      // with the horizontal angle between attackForward and the direction to the target.
      float halfAngle = angle * 0.5f;
      foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
        if (item.Value != null) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
              distance = Vector3.Distance(item.Value.transform.position, attackPos) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
              if (distance <= radius) {
                // This is the same front half-plane test as in GetNearestRoleInAttackForward. With
                // a flat attackForward it keeps only targets less than 90 degrees off forward,
                // even when halfAngle is larger.
                if (Vector3.Dot(attackForward, new Vector3(item.Value.transform.position.x - attackPos.x, attackForward.y, item.Value.transform.position.z - attackPos.z)) > 0) {
                  // Vector3.Angle returns an unsigned angle from 0 to 180 degrees. Both vectors
                  // are flattened to y = 0, so height differences do not affect it.
                  float toAngleY = Vector3.Angle(new Vector3(attackForward.x, 0f, attackForward.z), new Vector3(item.Value.transform.position.x - attackPos.x, 0f, item.Value.transform.position.z - attackPos.z));
                  if (toAngleY <= halfAngle) {
                    targetRoleList.Add(item.Value);
                  }
                }
              }
            }
          }
        }
      }
    }
    return targetRoleList;
  }
  /// <summary>
  /// Returns every filtered role inside a circle at attackPos, but only when the attacker is found.
  /// The attacker's own position is not used.
  /// </summary>
  public List<CFightRole> GetRolesInAttackRound(long attackRoleID, Vector3 attackPos, float radius, int roleFront) {
    List<CFightRole> targetRoleList = new List<CFightRole>();
    CFightRole attackRole = GetRole(attackRoleID);
    if (attackRole != null) {
      float distance = 0;
      foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
        if (item.Value != null) {
          if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
            if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy()) {
              // Both radii are subtracted. For example, radius 3 with two 0.5 bodies reaches
              // centres up to 4 apart.
              distance = Vector3.Distance(item.Value.transform.position, attackPos) - attackRole.GetBodyRadius() - item.Value.GetBodyRadius();
              if (distance <= radius) {
                targetRoleList.Add(item.Value);
              }
            }
          }
        }
      }
    }
    return targetRoleList;
  }
  /// <summary>
  /// Rectangle query with a caller-given origin and rotation. Nothing is excluded by id, so a
  /// caller's own role can appear in the result.
  /// </summary>
  public List<CFightRole> GetRoleInForwardRect(Vector3 pos, Quaternion rotation, float width, float length, int roleFront) {
    List<CFightRole> inAreaRoleList = new List<CFightRole>();
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.CanBeEnemy()) {
            // Only the role's centre is tested.
            if (CStageMath.IsPosInForwardRect(item.Value.transform.position, pos, rotation, width, length)) {
              inAreaRoleList.Add(item.Value);
            }
          }
        }
      }
    }
    return inAreaRoleList;
  }
  /// <summary>
  /// Circle query around a bare position that subtracts only the target's radius. It can also
  /// require a status.
  /// </summary>
  public List<CFightRole> GetRoleInRoundArea(Vector3 pos, float radius, int containStatus, int roleFront) {
    List<CFightRole> roleList = new List<CFightRole>();         
    float distance = 0;
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.CanBeEnemy()) {
            // A containStatus of zero or less turns the status filter off. Otherwise roles lacking
            // that status are skipped before any distance is computed.
            if (containStatus > 0 && item.Value.roleStatus.HaveContainStatus(containStatus) == false) {
              continue;
            }
            distance = Vector3.Distance(item.Value.transform.position, pos) - item.Value.GetBodyRadius();
            if (distance <= radius) {
              roleList.Add(item.Value);
            }
          }
        }
      }
    }
    return roleList;
  }
  /// <summary>
  /// Rectangle query through CStageMath.IsPosInRect, using the same optional status filter as
  /// GetRoleInRoundArea and testing only role centres.
  /// </summary>
  public List<CFightRole> GetRoleInRectArea(Vector3 pos, Quaternion quaternion, float widthSize, float heightSize, int containStatus, int roleFront) {
    List<CFightRole> roleList = new List<CFightRole>();
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || item.Value.roleFront == roleFront) {
          if (item.Value.CanBeEnemy()) {
            if (containStatus > 0 && item.Value.roleStatus.HaveContainStatus(containStatus) == false) {
              continue;
            }
            if (CStageMath.IsPosInRect(item.Value.transform.position, pos, quaternion, widthSize, heightSize)) {
              roleList.Add(item.Value);
            }
          }
        }
      }
    }       
    return roleList;
  }
  /// <summary>
  /// Starts from the roles in range of attackRolePos, then picks among them by edge gap to findPos.
  /// An attendant is chosen first. Non-attendants are considered only when no attendant qualifies,
  /// and this fallback always runs. A role must be within attackRange of both attackRolePos and
  /// findPos to be returned.
  /// </summary>
  public CFightRole GetPosNearestAttendantRoleInAttackRange(long attackRoleID, Vector3 attackRolePos, float attackRange, Vector3 findPos, int roleFront) {
    CFightRole findRole = null;
    CFightRole attackRole = GetRole(attackRoleID);
    // This candidate list already applies the side, id and CanBeEnemy filter measured from
    // attackRolePos. The loops below re-measure from findPos.
    List<CFightRole> targetRoleList = GetRolesInAttackRange(attackRoleID, attackRolePos, attackRange, roleFront);
    int roleIndex = 0;
    float roleDis = 100000f;
    for (roleIndex = 0; roleIndex < targetRoleList.Count; roleIndex++) {
      if (roleFront == CFightRole.ROLE_FRONT_NONE || targetRoleList[roleIndex].roleFront == roleFront) {
        if (targetRoleList[roleIndex].isAttendant == true && targetRoleList[roleIndex].roleID != attackRoleID && targetRoleList[roleIndex].CanBeEnemy()) {
          float distance = 0f;
          if (attackRole != null)
            distance = Vector3.Distance(findPos, targetRoleList[roleIndex].transform.position) - attackRole.GetBodyRadius() - targetRoleList[roleIndex].GetBodyRadius();
          else
            distance = Vector3.Distance(findPos, targetRoleList[roleIndex].transform.position) -  targetRoleList[roleIndex].GetBodyRadius();
          // The same attackRange is applied a second time, now measured from findPos.
          if (attackRange >= distance) {
            if (roleDis > distance) {
              roleDis = distance;
              findRole = targetRoleList[roleIndex];
            }
          }
        }
      }
    }
    // Non-attendant fallback, entered only when no attendant was found.
    if (findRole == null) {
      roleDis = 100000f;
      for (roleIndex = 0; roleIndex < targetRoleList.Count; roleIndex++) {
        if (roleFront == CFightRole.ROLE_FRONT_NONE || targetRoleList[roleIndex].roleFront == roleFront) {
          if (targetRoleList[roleIndex].isAttendant == false && targetRoleList[roleIndex].roleID != attackRoleID && targetRoleList[roleIndex].CanBeEnemy()) {
            float distance = 0f;
            if (attackRole != null)
              distance = Vector3.Distance(findPos, targetRoleList[roleIndex].transform.position) - attackRole.GetBodyRadius() - targetRoleList[roleIndex].GetBodyRadius();
            else
              distance = Vector3.Distance(findPos, targetRoleList[roleIndex].transform.position) -  targetRoleList[roleIndex].GetBodyRadius();
            if (attackRange >= distance) {
              if (roleDis > distance) {
                roleDis = distance;
                findRole = targetRoleList[roleIndex];
              }
            }
          }
        }
      }
    }
    return findRole;
  }
  /// <summary>
  /// Returns the first non-attendant guard-ability role on exactly this side. ROLE_FRONT_NONE is
  /// not treated as a wildcard here, and life and CanBeEnemy are not checked.
  /// </summary>
  public CFightRole GetGuardRole(int roleFront) {
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null && item.Value.isAttendant == false && item.Value.roleFront == roleFront && item.Value.roleAbility == CFightRole.ROLE_ABILITY_TYPE_GUARD) {
        return item.Value;
      }
    }
    return null;
  }
  /// <summary>
  /// Returns the first non-attendant role on the enemy side with pursuit ability, or null. Life is
  /// not checked.
  /// </summary>
  public CFightRole GetPursuitRole() {
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null && item.Value.isAttendant == false && item.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && item.Value.roleAbility == CFightRole.ROLE_ABILITY_TYPE_PURSUIT) {
        return item.Value;
      }
    }
    return null;
  }
  /// <summary>
  /// Returns the first non-attendant role on the self side with escort ability, or null.
  /// </summary>
  public CFightRole GetEscortRole() {
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null && item.Value.isAttendant == false && item.Value.roleFront == CFightRole.ROLE_FRONT_SELF && item.Value.roleAbility == CFightRole.ROLE_ABILITY_TYPE_ESCORT) {
        return item.Value;
      }
    }   
    return null;
  }
  /// <summary>
  /// Counts the living attendants (life above zero) whose attendantFollowRole has this id. The role
  /// with that id does not need to be in m_roleList.
  /// </summary>
  public int GetRoleAttendantAmount(long roleID) {
    int amount = 0;
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null && item.Value.isAttendant == true && item.Value.attendantFollowRole != null && item.Value.life > 0 && item.Value.attendantFollowRole.roleID == roleID) {
        amount++;
      }
    }
    return amount;
  }
  /// <summary>
  /// Returns true as soon as another living role on this side is found that is neither an attendant
  /// nor a call role. It returns false only when no such role exists.
  /// </summary>
  public bool IsLastFrontRole(long roleID, int roleFront) {
    foreach (KeyValuePair<long, CFightRole> item in m_roleList) {
      if (item.Value != null && item.Value.roleFront == roleFront && item.Value.roleID != roleID && item.Value.isAttendant == false && item.Value.isCallRole == false && item.Value.life > 0) {
        return true;
      }
    }
    return false;
  }
  /// <summary>
  /// Resolves one attack from attackRole on targetRole. It does nothing unless the stage has
  /// started and not ended and both roles are non-null.
  /// </summary>
  public void SetRoleUnderAttack(CFightRole attackRole, CFightRole targetRole, int attackIndex) {
    if (m_isStart == true && m_isEnd == false && attackRole != null && targetRole != null) {
      // InFight and isGiveDamage run before the target checks. They happen even when the target is
      // skipped below or dodges.
      InFight();
      attackRole.isGiveDamage = true;
      // An enemy target that is resetting its pursuit takes nothing from this attack.
      if (targetRole.roleFront == CFightRole.ROLE_FRONT_ENEMY && targetRole.pursueResetting) {
        return;
      }
      if (targetRole.CanBeEnemy()) {
        // A miss takes the dodge branch at the end, with no status, damage or knockback.
        bool isHit = m_fightRandom.GetHitDodge(attackRole, targetRole);
        if (isHit) {
          // The status effect is applied before the damage-immunity check, so an immune target
          // still receives it.
          int statusEffectID = attackRole.roleAttack.GetAttackStatusEffect(attackIndex);
          if (statusEffectID > 0) {
            targetRole.AddStatus(statusEffectID, attackRole, null);
          }
          // Flash and enemy marking are shown only when the controlled role attacks some other
          // role.
          if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == attackRole.roleID && targetRole != null && CFightRole.controlRole.roleID != targetRole.roleID) {
            targetRole.Flash();
            m_roleMarking.SetEnemyRound(targetRole);
          }
          // SetFollowAttack also runs before the immunity check below.
          SetFollowAttack(attackRole, targetRole);
          // A damage-immune target stops here: no knockback, damage, lifesteal, rebound, hit
          // effect or damage submission follows.
          if (targetRole.roleStatus.HaveImmuneDamageStatus(attackRole.roleDamageType)) {
            return;
          }
          // Knockback needs immunePassiveMove at zero, no skill alarm immunity and a positive
          // hitPower. Hit types other than 1 and 2 cause no movement.
          if (targetRole.immunePassiveMove == 0 && targetRole.GetSkillAlarmImmune() == false) {
            int hitType = attackRole.roleAttack.GetAttackHitTypeEffect(attackIndex);
            int hitPower = attackRole.roleAttack.GetAttackHitPower(attackIndex);
            if (hitPower > 0) {
              Vector3 hitDirection = Vector3.zero;
              Vector3 attackPos = attackRole.transform.position;
              // Type 1 pushes along the direction from the attacker to the target, scaled by
              // hitPower.
              if (hitType == 1) {
                hitDirection = (targetRole.transform.position - attackPos).normalized * hitPower;
                targetRole.SetHitBack(hitDirection);
              } else if (hitType == 2) {
                // Type 2 moves the origin to height CStageDefine.HIT_FLY_POS_Y before taking the
                // direction, so the push gets a vertical part set by that height.
                attackPos.y = CStageDefine.HIT_FLY_POS_Y;
                hitDirection = (targetRole.transform.position - attackPos).normalized * hitPower;
                targetRole.SetHitFly(hitDirection);
              }
            }
          }                
          long giveDamageServerID = attackRole.roleServerID;
          long underAttackServerID = targetRole.roleServerID;
          bool isCrit = m_fightRandom.GetCrit(attackRole, targetRole);
          int damage = CFightCalculate.GetDamage(attackRole, targetRole, attackIndex, isCrit);                         
          // The side's suppress ratio scales the damage, and the int cast truncates it. For
          // example, 101 at ratio 0.85 gives 85.85, which becomes 85.
          damage = (int)(CData.fight.GetFightPowerFrontSuppressRatio(targetRole.roleFront) * damage);
          // The value Up returns, not the computed damage, is what gets submitted and what rebound
          // is based on.
          int realDamage = targetRole.Up(1, attackIndex, damage, attackRole.roleID, isCrit, attackRole.roleDamageType, false, true);
          // Lifesteal is derived from the scaled damage before Up, not from realDamage.
          int vampire = CFightCalculate.GetVampire(attackRole, attackRole.roleDamageType, damage);
          int reboundDamage = targetRole.GetReboundDamageStatusDamage(attackRole.roleDamageType, realDamage);
          targetRole.SetUnderAttack(attackRole, attackIndex);
          if (vampire > 0) {
            attackRole.Down(5, attackIndex, vampire, targetRole.roleID, false, true);
          }
          // A controlled attacker shows its attack-specific hit effect. Other attackers show the
          // configured normal effect, and only when its id is above zero.
          if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == attackRole.roleID) {
            CreateLightingEffect(attackRole.roleAttack.GetAttackHitEffectID(attackIndex), targetRole.transform.position, attackRole.transform.rotation, targetRole.transform, 0.1f, 1f, 1f);
          } else {
            int normalHitEffect = CConfig.Config.GetFightNormalHitLightEffect();
            if (normalHitEffect > 0) {
              CreateLightingEffect(normalHitEffect, targetRole.transform.position, attackRole.transform.rotation, targetRole.transform, 0.1f, 1f, 1f);
            }
          }
          // The attacker is credited with damage dealt and the target with damage taken, both
          // using server ids.
          CData.fight.AppendSubmitDamage(giveDamageServerID, realDamage);
          CData.fight.AppendSubmitGetDamage(underAttackServerID, realDamage);
          // Rebound hits the attacker through Up and is recorded in reverse: the target as dealer,
          // the attacker as receiver.
          if (reboundDamage > 0) {
            attackRole.Up(4, 0, reboundDamage, targetRole.roleID, false, 0, false, true);
            CData.fight.AppendSubmitDamage(underAttackServerID, reboundDamage);
            CData.fight.AppendSubmitGetDamage(giveDamageServerID, reboundDamage);
          }
          // CanBeEnemy is checked again after the damage, so the ambit-skill notifications are
          // skipped if either role no longer passes it.
          if (attackRole != null && attackRole.CanBeEnemy() && targetRole != null && targetRole.CanBeEnemy()) {
            attackRole.roleAmbitSkill.SetAttackTarget(targetRole, attackIndex, isCrit);
            targetRole.roleAmbitSkill.SetUnderAttack(attackRole, attackIndex, isCrit);
          }
        } else {
          // The dodge event is sent once, with the attacker and target ids, when the controlled
          // role attacked or when the target is on the self side.
          if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == attackRole.roleID) {
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleDodge", new object[] { attackRole.roleID, targetRole.roleID });
          } else if (targetRole.roleFront == CFightRole.ROLE_FRONT_SELF) {
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleDodge", new object[] { attackRole.roleID, targetRole.roleID });
          }
        }
      }
    }
  }
}
