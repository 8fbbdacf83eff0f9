/*
 * Runs one enemy or hero unit. Start picks speeds from m_name, and FixedUpdate pushes speedX and
 * speedY into the Rigidbody2D every physics step, so other methods and coroutines steer the unit
 * just by changing those two fields. Fixed and Hero types move down until they have covered
 * m_fixedDistanceY and then stop; the circling type then orbits a set centre. Death is checked in
 * FixedUpdate and spawns an effect and drops. Collisions either bounce the unit, damage the player
 * or trigger name-specific random behaviours. GameSceneController.enemyNum is raised in Start and
 * lowered in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBehaviour : MonoBehaviour {
    public Character theChar;
    public SpriteSlider slider;

    public GameObject explodeEfx;

//    速度 水平与垂直方向
    public float speedX;
    /// <summary>
    /// Positive values move the unit down, because the velocity is built with speedY negated.
    /// </summary>
    public float speedY = 0.1f;
  
    public float m_angle;

    public float speed = 1.0f; //旋转时使用的速度
    public float m_radius = 1.6f; //旋转时使用的半径
    public float hitHarm;                               //自身碰撞的伤害值

    public GameObject dropPrefab;
    public GameObject[] p_dropList;

//    名称  ID
    public string m_name;
    /// <summary>
    /// How many more times a random behaviour may fire; each firing uses one.
    /// </summary>
    public int m_behaviourCount;
    public int m_dropNum = 1;

    private Rigidbody2D theRigidbody2D;

//    音效
    public AudioClip dieClip; 
    public AudioClip p_bloodSound;                       // 被石头打中时的血流声。

//    状态
    public bool m_isTouchBound;
    /// <summary>
    /// Fixed and Hero units stop moving down once they have dropped m_fixedDistanceY. Normal units
    /// keep moving.
    /// </summary>
    public enum EnemyType{
        Normal,
        Hero,
        Fixed,
    }
    public EnemyType m_enemyType;
    public float m_fixedDistanceX;
    public float m_fixedDistanceY;

//    坐标信息
    public  Vector3 m_startPos;
    public  Vector3 m_endPos;
    public  Vector3 m_currentPos; //当前位置
    public  Vector3 m_distance;
    public  Vector3 m_fixedPos;
    public  Vector3 m_centerPos; //旋转时中心

    public float m_currentDistanceX;
    public float m_currentHpPercent = 1f;
    public float m_lastHpPercent = 1f;
    public bool m_isHeroFixed;
    public bool m_isEnemyFixed;
    public int m_enemyID;
    public float m_bottomEdge;

    /// <summary>
    /// Latches true the first time HP is below full, after which the HP slider stays visible.
    /// </summary>
    public bool m_hpSwitch;
    /// <summary>
    /// Set once a circling type reaches its fixed height. FixedUpdate orbits Enemy_10 only while
    /// this is set.
    /// </summary>
    public bool m_baiLianJiaoSwitch;

    // Certain chara start moving method. 某类敌人启动运动的方法
    void Start () {
        GameSceneController.enemyNum++;
        theRigidbody2D = GetComponent<Rigidbody2D> ();
        //    速度 水平与垂直方向
        m_startPos = gameObject.transform.position;
        // Target position for the boss's return move: the start position lowered by
        // m_fixedDistanceY, with z set to 0.
        m_fixedPos = new Vector3(m_startPos.x, (m_startPos.y - m_fixedDistanceY), 0);
        float width = 5f; //画面总宽度
        float hight = ((float)Screen.height) / ((float)Screen.width) * width; //总高度
        float moveBar = 0.7421875f; //moveBar高度
        // Assumes a view 5 units wide and derives its height from the screen ratio. Example: a
        // 1080 by 1920 screen gives a height of 8.889, so the edge is -(4.444 - 0.742) = -3.702.
        m_bottomEdge = (hight/2-moveBar) * -1f; //下边界
    //      examine m_name to set speed
        if(m_name == TheEnemyNames.Enemy_06_HongJinJun){
            speedX = -2f;
            speedY = 0.5f;
        }else if(m_name == TheEnemyNames.Enemy_11_HongJinJun_baiLianJiao_tieDan) {
            speedX = -1f;
            speedY = 0.5f;
        }else if(m_name == TheEnemyNames.Enemy_12_HongJinJun_baiLianJiao_Black) {
            speedX = -2f;
            speedY = 0.5f;
        }else if(m_name == TheEnemyNames.Enemy_09_HanLinEr){
            speedX = -2f;
            speedY = 0.5f;
        }else if(m_name == TheEnemyNames.Enemy_08_HanShanTong){
            speedX = -3f;
            speedY = 0.5f;
        }else if(m_name == TheEnemyNames.Enemy_10_HongJinJun_baiLianJiao_Circle){
            Debug.Log("当前ID是：" + m_enemyID);
             // IDs 3 to 8 start at 90, 150, 210, 270, 330 and 30 degrees, six positions 60 degrees
             // apart. Other IDs keep the inspector angle.
             if(m_enemyID == 3) {
                 m_angle = Mathf.PI/2f;
             }else if(m_enemyID == 4) {
                 m_angle = Mathf.PI*5f/6f;
             }else if(m_enemyID == 5) {
                 m_angle = Mathf.PI*7f/6f;
             }else if(m_enemyID == 6) {
                 m_angle = Mathf.PI*3f/2f;
             }else if(m_enemyID == 7) {
                 m_angle = Mathf.PI*11f/6f;
             }else if(m_enemyID == 8) {
                 m_angle = Mathf.PI/6f;
             }
             // Centre, radius and angular speed in radians per second that FixedUpdate uses for
             // the orbit.
             m_centerPos = new Vector3(0 ,0.3f,0);
             speed = 1.0f;
             m_radius = 2.3f;
        }else if(m_name == TheEnemyNames.Enemy_13_HongJinJun_baiLianJiao_tieDan_Black_Circle) {
        }else if(m_name == TheEnemyNames.Enemy_14_StoneWall){
            speedY = 0.5f;
          }

        // Same formula that FixedUpdate reapplies every step.
        theRigidbody2D.velocity = new Vector2(speedX, (-1) * speedY);
    }

    private void OnDestroy()
    {
        GameSceneController.enemyNum--;
    }

    // Update is called once per frame
    void Update () {
        // 处理固定位置，到达位置之后停止运行。
          if(m_enemyType == EnemyType.Fixed && !m_isEnemyFixed ) { // 过滤
              //暂时让其无敌
              gameObject.GetComponent<Character>().IncreaseHP(10000);
              // m_distance is set in FixedUpdate as start minus current position, so its y grows
              // as the unit moves down.
              if (Mathf.Abs(m_distance.y) >= m_fixedDistanceY) {
                  speedY = 0;
                  // Only the two circle types switch to orbiting. m_isEnemyFixed then stops this
                  // block from running again.
                  if(m_name == TheEnemyNames.Enemy_10_HongJinJun_baiLianJiao_Circle) {
                        m_baiLianJiaoSwitch = true;
                  }else if(m_name == TheEnemyNames.Enemy_13_HongJinJun_baiLianJiao_tieDan_Black_Circle){
                    Debug.Log(m_enemyID + ":黑袍红巾军_铁蛋_当前位置：" + m_currentPos);
                    m_baiLianJiaoSwitch = true;
                  }
                  m_isEnemyFixed = true;
              }

          }else if(m_enemyType == EnemyType.Hero && !m_isHeroFixed ) { // 过滤
              //暂时让其无敌
              gameObject.GetComponent<Character>().IncreaseHP(10000);
              // Heroes stop moving vertically but keep their speedX.
              if (Mathf.Abs(m_distance.y) >= m_fixedDistanceY) {
                  m_isHeroFixed = true;
                  speedY = 0;
              }
          }
    }

    // Update is called once per fixed frame  血量，移动
     void FixedUpdate () {
        // Reapplied each step so that changes from coroutines, bounces and behaviours take effect,
        // and any other change to the velocity is overwritten.
        theRigidbody2D.velocity = new Vector2(speedX, (-1) * speedY);
        m_endPos = gameObject.transform.position;
        m_currentPos = gameObject.transform.position;

        m_distance =  m_startPos - m_endPos;


         // 白莲教自动旋转
         if(m_baiLianJiaoSwitch && m_name == TheEnemyNames.Enemy_10_HongJinJun_baiLianJiao_Circle) {
             Debug.Log(m_enemyID + ":当前位置：" + m_currentPos);
             // The position is set directly on the circle, overriding the velocity. The angle
             // grows by speed times the step, about 1 radian per second at speed 1.
             if(m_enemyID >= 3 && m_enemyID <= 8) { //完成旋转
                 m_currentPos.x = m_centerPos.x + Mathf.Cos(m_angle) * m_radius; //以m_centerPos.x为坐标轴的cos值
                 m_currentPos.y = m_centerPos.y + Mathf.Sin(m_angle) * m_radius; //以m_centerPos.y为坐标轴的sin值

                  m_currentPos.z = 0;
                  gameObject.transform.position = m_currentPos;
                  m_angle += speed * Time.deltaTime;
             }
        }
     // 敌人被销毁  enemy died
        if (theChar.IsDead()) {
            EnemyDie();
            Destroy(gameObject);
            return;
        }
    //      show or hide the slide bar based on hp
         float p_percent = theChar.GetHpPercent();
        // Random.Range with ints excludes the upper bound, so values run from 1 to 999 and 9 of
        // them pass: about a 0.9 percent chance per physics step for Enemy_07 to act on its own.
        if(Random.Range(1,1000) < 10 && m_name == TheEnemyNames.Enemy_07_LiuFuTong)
        {
            behaviourControl();
        }

        // The slider is hidden only while HP is full and the switch has never latched. Once
        // latched, later healing leaves it shown.
        if (p_percent >= 1.000f && !m_hpSwitch)
        {
            slider.gameObject.SetActive(false);
        }
        else
        {
            m_hpSwitch = true;
            slider.gameObject.SetActive(true);
        }

         if (m_hpSwitch) {
             // adjust the slider based on the current percent
              slider.SetPercent(p_percent);
          }

      

     }

    //设置敌人的ID，用来设置弹道轨迹
    public void setEnemyID(int aID)
    {
        // The ID is also passed to a weapon among the children, if there is one.
        m_enemyID = aID;
        WeaponSpeedUpgrate p_wepon = gameObject.GetComponentInChildren<WeaponSpeedUpgrate>();
        if(p_wepon!=null)
        {
            Debug.Log("武器");
            p_wepon.setWeaponID(aID);
        }
    }


    public int getEnemyID()
    {
        return m_enemyID;
    }

    // 不同敌人自动运动 Different enemy automatic motion
    void behaviourControl() {
        // Names not listed here do nothing.
        if(this.m_name == TheEnemyNames.Enemy_01_DaHuang)
        {
            daHuangBehaviour();
        }
        else if(this.m_name == TheEnemyNames.Enemy_03_YuanBing)
        {
            yuanBingBehaviour();
        }
        else if(this.m_name == TheEnemyNames.Enemy_06_HongJinJun)
        {
            hongJinJunBehaviour();
        }
        else if(this.m_name == TheEnemyNames.Enemy_07_LiuFuTong)
        {
            Debug.Log("Enemy_07_LiuFuTong:" + transform.position);
            liuFuTongBehaviour();
        }
        else if(this.m_name == TheEnemyNames.Enemy_12_HongJinJun_baiLianJiao_Black)
        {
            baiLianJiaoBlackBehaviour();
        }
    }



    // 大黄见到小孩会移动一下才走
    void daHuangBehaviour()
    {
        // The range gives 1 to 9 and 3 values pass, a one-in-three chance. It applies only while
        // the count remains and HP is below full.
        int p_randomValue = Random.Range(1, 10);
        if(m_behaviourCount > 0 && p_randomValue <= 3 && theChar.GetHpPercent() < 1.0f)
        {
            m_behaviourCount -= 1;
            // Drops at speed 3 for one second, then daHuangRestore sets speedY to 1.
            speedY = 3;
            StartCoroutine(daHuangRestore(1.0f)); 

        }

    }
    IEnumerator daHuangRestore(float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        speedY = 1;
    }


    // 元兵
    void yuanBingBehaviour()
    {
        int p_randomValue = Random.Range(1, 10);

        if(m_behaviourCount > 0 && p_randomValue <= 3 && theChar.GetHpPercent() < 1.0f)
        {
            m_behaviourCount -= 1;
            speedY = 3;
            StartCoroutine(yuanBingRestore(1.0f));     

        }

    }
    IEnumerator yuanBingRestore(float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        speedY = 1;

    }


    // 红巾军
    void hongJinJunBehaviour()
    {
        int p_randomValue = Random.Range(1, 10);

        if(m_behaviourCount > 0 && p_randomValue <= 3 && theChar.GetHpPercent() < 1.0f)
        {
            m_behaviourCount -= 1;
            speedY = 2;
            // After one second, hongJinJunRestore sets the Start speeds of -2 and 0.5 again,
            // including speedX, which undoes any direction flip from a bounce.
            StartCoroutine(hongJinJunRestore(1.0f)); 


        }


    }
    IEnumerator hongJinJunRestore(float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        speedX = -2f;
        speedY = 0.5f;

    }


    // The boss will run around in random directions
    void liuFuTongBehaviour()
    {
        // Values run from 1 to 9 and 6 pass, a two-in-three chance per call.
        int p_randomRunFlag = Random.Range(1,10);
        if(p_randomRunFlag <= 0.60f * 10) {
              // Cancels any pending restore or return move, so only the newest burst and its
              // restore run.
              StopAllCoroutines();
            //用随机值代表角度
              float p_angle = Random.Range(-5.0f, 5.0f);
              float p_speed = Random.Range(2.0f, 10.0f);
              // speedY between 2 and 10 moves the boss down. speedX between -5 and 5 adds a random
              // sideways part.
              speedY = p_speed;
              speedX = p_angle;
              StartCoroutine(liuFuTongRestore(2.0f)); 
          }
    }
    IEnumerator liuFuTongRestore(float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        speedX = 0;
        speedY = 0;
        // After two seconds the boss stops and glides back toward m_fixedPos.
        StartCoroutine(smoothMoveToWithSpeed(m_fixedPos, 5));

    }
    // 红巾军 黑袍
    void baiLianJiaoBlackBehaviour()
    {
        int p_randomValue = Random.Range(1, 10);

        if(m_behaviourCount > 0 && p_randomValue <= 3.0f && theChar.GetHpPercent() < 1.0f)
        {

            m_behaviourCount -= 1;

            speedY = 2;
            StartCoroutine(baiLianJiaoBlackRestore(1.0f)); 


        }



    }
    IEnumerator baiLianJiaoBlackRestore(float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        speedX = -2f;
        speedY = 0.5f;

    }

    // 刘复通，BOSS 飞到指定地点
    IEnumerator smoothMoveToWithSpeed(Vector3 aTargetPosition, float aSpeed)
    {
        // The step size is taken once from the first frame's deltaTime, so every later frame moves
        // by that same amount.
        float maxDistanceDelta = aSpeed * Time.deltaTime; 
        // Unity's Vector3 comparison is approximate, so the loop ends once the position is within
        // a tiny distance of the target.
        while(transform.position != aTargetPosition)
        {
        transform.position = Vector3.MoveTowards(transform.localPosition, aTargetPosition, maxDistanceDelta);
        yield return null;
        }
    }

    // Enemy died
    void EnemyDie() {
        SpawnExplodeEfx();
        SpawnDrop();
        BGM_SFXPlayer.playerInstance.PlaySound(dieClip);

    }//enemydie

    // Make drop item
    void SpawnDrop() {
        // The int range gives 1 to 99, so 20 of 99 values pass, about a one-in-five chance to
        // spawn dropPrefab.
        float p_propability = Random.Range(1, 100);
        // Set prefab drop
        if (dropPrefab && p_propability <= 20) {
            GameObject p_drop = Instantiate(dropPrefab);
            p_drop.transform.position = transform.position;
            Rigidbody2D p_dropRigidbody = p_drop.GetComponent<Rigidbody2D>();
            if (p_dropRigidbody) {
                // Drops and effects inherit the enemy's current velocity.
                p_dropRigidbody.velocity = theRigidbody2D.velocity;
            }
        }

        // Every entry in p_dropList is spawned on each death, unlike the chance-based dropPrefab.
        foreach(GameObject item in p_dropList)
        {            
            GameObject p_drop = Instantiate(item);
            p_drop.transform.position = transform.position;
            Rigidbody2D p_dropRigidbody = p_drop.GetComponent<Rigidbody2D>();
            if (p_dropRigidbody) {
                p_dropRigidbody.velocity = theRigidbody2D.velocity;
            }

        }
    }

    // Enemy died efx.
    void SpawnExplodeEfx() {
        GameObject efx = Instantiate(explodeEfx);
        efx.transform.position = transform.position;
        Rigidbody2D rigidbodyEfx = efx.GetComponent<Rigidbody2D>();
        if (rigidbodyEfx) {
            rigidbodyEfx.velocity = theRigidbody2D.velocity;
        }
    }

    // give different chara diff collision property
    void OnCollisionEnter2D(Collision2D coll) {
        // Branches are checked in order and only the first match acts, so a boundary hit always
        // goes to touchBound.
        if (coll.gameObject.tag == TheTags.BoundTag) {
            touchBound();
        }else if((gameObject.tag == TheTags.EnemyTag) && (coll.gameObject.tag == TheTags.EnemyTag)) {
            //红巾军，重
            if(m_name == TheEnemyNames.Enemy_06_HongJinJun && coll.gameObject.GetComponent<EnemyBehaviour>().m_name == TheEnemyNames.Enemy_06_HongJinJun) {
                    touchBound(); }
            //白莲教，铁蛋
            else if(m_name == TheEnemyNames.Enemy_11_HongJinJun_baiLianJiao_tieDan && coll.gameObject.GetComponent<EnemyBehaviour>().m_name == TheEnemyNames.Enemy_11_HongJinJun_baiLianJiao_tieDan) {
                        touchBound();
                    }
            //白莲教
            else if(m_name == TheEnemyNames.Enemy_12_HongJinJun_baiLianJiao_Black && coll.gameObject.GetComponent<EnemyBehaviour>().m_name == TheEnemyNames.Enemy_12_HongJinJun_baiLianJiao_Black) {
                        touchBound();
                    }

        }else if((gameObject.tag == TheTags.HeroTag) && (coll.gameObject.tag == TheTags.HeroTag)) {
            // When two heroes meet, each one calls touchBound from its own collision event.
            touchBound();

        }else if((gameObject.tag == TheTags.EnemyTag) && (coll.gameObject.tag == TheTags.BoundTag)) {
            touchBound();
        }else if(gameObject.tag == TheTags.EnemyTag  && (coll.gameObject.tag == TheTags.EnemyBulletTag)) {
            // A hit from an object tagged as an enemy bullet only plays the sound here.
            BGM_SFXPlayer.playerInstance.PlaySound(p_bloodSound);
        }else if(coll.gameObject.tag == TheTags.PlayerTag &&
                 ( (gameObject.tag == TheTags.EnemyTag) ||
                  (gameObject.tag == TheTags.HongJinJunTag) || 
                  (gameObject.tag == TheTags.WuShiTag) )) {
                // Ramming the player deals hitHarm and removes the unit without calling EnemyDie,
                // so there are no drops and no death sound.
                SpawnExplodeEfx();
                coll.gameObject.GetComponent<Character>().TakeDamage(hitHarm); //碰到玩家，扣除玩家的血
                Destroy(gameObject); //碰着玩家立马销毁

        }else if(coll.gameObject.tag == TheTags.PlayerTag && gameObject.tag == TheTags.HeroTag) {
            // Hero units damage the player on contact but are not destroyed.
            coll.gameObject.GetComponent<Character>().TakeDamage(hitHarm);
        }

        // A player bullet hit always gives the name-specific behaviour a chance, on top of any
        // branch above.
        if(coll.gameObject.tag == TheTags.PlayerBulletTag) {
            behaviourControl();
        }
    }

    // Enemy move to another direction
    void touchBound() {
        // The listed names bounce by flipping speedX unless they are at or below m_bottomEdge,
        // where they are removed. Any other name is destroyed on every call.
        if(m_name == TheEnemyNames.Enemy_06_HongJinJun){
            Debug.Log("当前敌人Enemy_06_HongJinJun：" + m_distance.x);
            if(gameObject.transform.position.y <= m_bottomEdge){ //只有下边界
                Debug.Log("当前敌人Enemy_06_HongJinJun：" + m_distance.x);
                Destroy(gameObject);
            }else{
                speedX = speedX * -1;
            }
        }else if(m_name == TheEnemyNames.Enemy_07_LiuFuTong){
            // The boss flips both directions, reversing its current burst.
            speedX = speedX * -1;
            speedY = speedY * -1;
        }else if(m_name == TheEnemyNames.Enemy_11_HongJinJun_baiLianJiao_tieDan){
            if(gameObject.transform.position.y <= m_bottomEdge){ //只有下边界
                Destroy(gameObject);
            }else{
                speedX = speedX * -1;
            }
        }else if(m_name == TheEnemyNames.Enemy_12_HongJinJun_baiLianJiao_Black){
            if(gameObject.transform.position.y <= m_bottomEdge){ //只有下边界
                Destroy(gameObject);
            }else{
                speedX = speedX * -1;
            }
        }else if(m_name == TheEnemyNames.Enemy_08_HanShanTong || m_name == TheEnemyNames.Enemy_09_HanLinEr){
            if(gameObject.transform.position.y <= m_bottomEdge){ //只有下边界
                Destroy(gameObject);
            }else{
                speedX = speedX * -1;
            }
        }
        else{
            Destroy(gameObject);
        }
    }
}//eof
